/* Stand-in for ConverterLib.dll (the document converter behind 014_ViewersLib's viewers): EXIF
   metadata (GetFileMetadataClb). Reads the TIFF structure of a JPEG's APP1 "Exif" block (or of a
   TIFF file): IFD0, the Exif, GPS and Interoperability IFDs, and hands every tag over as
   (category key, "exift.<Tag>" key, value text) in the buffer layout ExifReader parses. */
#include "converter.h"
#include <stdio.h>

enum { RET_OK = 0, RET_NO_DATA = 1, RET_FAIL = -1 };
enum { CAT_IMAGE, CAT_EXIF, CAT_GPS, CAT_INTEROP, CAT_COUNT };
static const char *cat_keys[CAT_COUNT] = { "exif.ifdn.image", "exif.ifdn.exif", "exif.ifdn.gps", "exif.ifdn.interoperability" };

typedef struct { int tag; const char *name; } tag_name;
static const tag_name tiff_tags[] = {
    {0x00FE,"NewSubfileType"},{0x0100,"ImageWidth"},{0x0101,"ImageLength"},{0x0102,"BitsPerSample"},{0x0103,"Compression"},
    {0x0106,"PhotometricInterpretation"},{0x010A,"FillOrder"},{0x010D,"DocumentName"},{0x010E,"ImageDescription"},
    {0x010F,"Make"},{0x0110,"Model"},{0x0111,"StripOffsets"},{0x0112,"Orientation"},{0x0115,"SamplesPerPixel"},
    {0x0116,"RowsPerStrip"},{0x0117,"StripByteCounts"},{0x011A,"XResolution"},{0x011B,"YResolution"},
    {0x011C,"PlanarConfiguration"},{0x0128,"ResolutionUnit"},{0x012D,"TransferFunction"},{0x0131,"Software"},
    {0x0132,"DateTime"},{0x013B,"Artist"},{0x013E,"WhitePoint"},{0x013F,"PrimaryChromaticities"},{0x014A,"SubIFDs"},
    {0x0156,"TransferRange"},{0x0200,"JPEGProc"},{0x0201,"JPEGInterchangeFormat"},{0x0202,"JPEGInterchangeFormatLength"},
    {0x0211,"YCbCrCoefficients"},{0x0212,"YCbCrSubSampling"},{0x0213,"YCbCrPositioning"},{0x0214,"ReferenceBlackWhite"},
    {0x02BC,"XMLPacket"},{0x1000,"RelatedImageFileFormat"},{0x1001,"RelatedImageWidth"},{0x1002,"RelatedImageLength"},
    {0x828D,"CFARepeatPatternDim"},{0x828E,"CFAPattern"},{0x828F,"BatteryLevel"},{0x8298,"Copyright"},
    {0x829A,"ExposureTime"},{0x829D,"FNumber"},{0x83BB,"IPTC_NAA"},{0x8649,"ImageResources"},{0x8769,"ExifIfdPointer"},
    {0x8773,"InterColorProfile"},{0x8822,"ExposureProgram"},{0x8824,"SpectralSensitivity"},{0x8825,"GPSInfoIFDPointer"},
    {0x8827,"ISOSpeedRatings"},{0x8828,"OECF"},{0x882A,"TimeZoneOffset"},{0x9000,"ExifVersion"},
    {0x9003,"DateTimeOriginal"},{0x9004,"DateTimeDigitized"},{0x9101,"ComponentsConfiguration"},
    {0x9102,"CompressedBitsPerPixel"},{0x9201,"ShutterSpeedValue"},{0x9202,"ApertureValue"},{0x9203,"BrightnessValue"},
    {0x9204,"ExposureBiasValue"},{0x9205,"MaxApertureValue"},{0x9206,"SubjectDistance"},{0x9207,"MeteringMode"},
    {0x9208,"LightSource"},{0x9209,"Flash"},{0x920A,"FocalLength"},{0x9214,"SubjectArea"},{0x9216,"TIFF_EPStandardID"},
    {0x927C,"MakerNote"},{0x9286,"UserComment"},{0x9290,"SubsecTime"},{0x9291,"SubSecTimeOriginal"},
    {0x9292,"SubSecTimeDigitized"},{0x9C9B,"XPTitle"},{0x9C9C,"XPComment"},{0x9C9D,"XPAuthor"},{0x9C9E,"XPKeywords"},
    {0x9C9F,"XPSubject"},{0xA000,"FlashPixVersion"},{0xA001,"ColorSpace"},{0xA002,"PixelXDimension"},
    {0xA003,"PixelYDimension"},{0xA004,"RelatedSoundFile"},{0xA005,"InteroperabilityIFDPointer"},{0xA20B,"FlashEnergy"},
    {0xA20C,"SpatialFrequencyResponse"},{0xA20E,"FocalPlaneXResolution"},{0xA20F,"FocalPlaneYResolution"},
    {0xA210,"FocalPlaneResolutionUnit"},{0xA214,"SubjectLocation"},{0xA215,"ExposureIndex"},{0xA217,"SensingMethod"},
    {0xA300,"FileSource"},{0xA301,"SceneType"},{0xA302,"CFAPattern"},{0xA401,"CustomRendered"},{0xA402,"ExposureMode"},
    {0xA403,"WhiteBalance"},{0xA404,"DigitalZoomRatio"},{0xA405,"FocalLengthIn35mmFilm"},{0xA406,"SceneCaptureType"},
    {0xA407,"GainControl"},{0xA408,"Contrast"},{0xA409,"Saturation"},{0xA40A,"Sharpness"},
    {0xA40B,"DeviceSettingDescription"},{0xA40C,"SubjectDistanceRange"},{0xA420,"ImageUniqueID"},{0xA500,"Gamma"},
    {0xC4A5,"PrintImageMatching"},{0,0}};
static const char *gps_tags[] = { "GPSVersionID","GPSLatitudeRef","GPSLatitude","GPSLongitudeRef","GPSLongitude",
    "GPSAltitudeRef","GPSAltitude","GPSTimeStamp","GPSSatellites","GPSStatus","GPSMeasureMode","GPSDOP","GPSSpeedRef",
    "GPSSpeed","GPSTrackRef","GPSTrack","GPSImgDirectionRef","GPSImgDirection","GPSMapDatum","GPSDestLatitudeRef",
    "GPSDestLatitude","GPSDestLongitudeRef","GPSDestLongitude","GPSDestBearingRef","GPSDestBearing",
    "GPSDestDistanceRef","GPSDestDistance","GPSProcessingMethod","GPSAreaInformation","GPSDateStamp","GPSDifferential" };

typedef struct { const unsigned char *t; uint32_t n; int le; buf_t props; int count; } tiff;

static uint32_t rd(const tiff *x, uint32_t off, int size) {
    uint32_t v = 0;
    for (int i = 0; i < size; i++) v |= (uint32_t)x->t[off + i] << (8 * (x->le ? i : size - 1 - i));
    return v;
}

static void put_str(buf_t *b, const char *s) { int32_t n = strlen(s); buf_i32(b, n); buf_add(b, s, n); }

static const char *tag_key(int cat, int tag, char *tmp) {
    const char *name = NULL;
    if (cat == CAT_GPS) { if (tag < (int)(sizeof gps_tags / sizeof *gps_tags)) name = gps_tags[tag]; }
    else if (cat == CAT_INTEROP) name = tag == 1 ? "InteroperabilityIndex" : tag == 2 ? "InteroperabilityVersion" : NULL;
    else for (const tag_name *t = tiff_tags; t->name; t++) if (t->tag == tag) name = t->name;
    if (name) snprintf(tmp, 64, "exift.%s", name); else snprintf(tmp, 64, "exift.0x%04X", tag);
    return tmp;
}

/* Value text: ASCII as is; numbers (rationals as n/d) separated by spaces; bytes as text when
   printable, else hex. At most 64 items. */
static void value_text(const tiff *x, int type, uint32_t count, uint32_t off, char *out, size_t cap) {
    static const int sizes[] = {0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8};
    size_t o = 0; out[0] = 0;
    if (type == 2 || type == 7) {
        int printable = 1;
        for (uint32_t i = 0; i < count; i++) { unsigned char c = x->t[off + i]; if (c && (c < 0x20 || c > 0x7E)) printable = 0; }
        for (uint32_t i = 0; i < count && o + 4 < cap; i++) {
            unsigned char c = x->t[off + i];
            if (printable) { if (!c) break; out[o++] = c; } else o += snprintf(out + o, cap - o, "%02X ", c);
        }
        while (o && out[o - 1] == ' ') o--;
        out[o] = 0; return;
    }
    for (uint32_t i = 0; i < count && i < 64 && o + 32 < cap; i++) {
        uint32_t p = off + i * sizes[type];
        if (i) out[o++] = ' ';
        switch (type) {
            case 1: o += snprintf(out + o, cap - o, "%u", x->t[p]); break;
            case 6: o += snprintf(out + o, cap - o, "%d", (int8_t)x->t[p]); break;
            case 3: o += snprintf(out + o, cap - o, "%u", rd(x, p, 2)); break;
            case 8: o += snprintf(out + o, cap - o, "%d", (int16_t)rd(x, p, 2)); break;
            case 4: o += snprintf(out + o, cap - o, "%u", rd(x, p, 4)); break;
            case 9: o += snprintf(out + o, cap - o, "%d", (int32_t)rd(x, p, 4)); break;
            case 5: o += snprintf(out + o, cap - o, "%u/%u", rd(x, p, 4), rd(x, p + 4, 4)); break;
            case 10: o += snprintf(out + o, cap - o, "%d/%d", (int32_t)rd(x, p, 4), (int32_t)rd(x, p + 4, 4)); break;
            default: o += snprintf(out + o, cap - o, "?"); break;
        }
    }
    out[o] = 0;
}

/* Returns 0, or -1 when the IFD lies outside the block. */
static int read_ifd(tiff *x, uint32_t ifd, int cat, int depth) {
    static const int sizes[] = {0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8};
    if (depth > 4 || ifd < 8 || ifd + 2 > x->n) return -1;
    uint32_t n = rd(x, ifd, 2);
    if (ifd + 2 + n * 12 > x->n) return -1;
    for (uint32_t i = 0; i < n; i++) {
        uint32_t e = ifd + 2 + i * 12, tag = rd(x, e, 2), type = rd(x, e + 2, 2), count = rd(x, e + 4, 4);
        if (type < 1 || type > 12) continue;
        uint64_t size = (uint64_t)sizes[type] * count;
        uint32_t off = size <= 4 ? e + 8 : rd(x, e + 8, 4);
        if (off + size > x->n) continue;
        if (cat != CAT_GPS && cat != CAT_INTEROP && (tag == 0x8769 || tag == 0x8825 || tag == 0xA005)) {
            int sub = tag == 0x8769 ? CAT_EXIF : tag == 0x8825 ? CAT_GPS : CAT_INTEROP;
            if (read_ifd(x, rd(x, off, 4), sub, depth + 1)) return -1;
            continue;
        }
        char key[64], val[1024];
        value_text(x, type, count, off, val, sizeof val);
        buf_i32(&x->props, cat); put_str(&x->props, tag_key(cat, tag, key)); put_str(&x->props, val);
        x->count++;
    }
    return 0;
}

/* Finds the TIFF block: the whole file for a TIFF, else the APP1 "Exif" segment of a JPEG. */
static const unsigned char *find_tiff(const unsigned char *b, int64_t len, uint32_t *n) {
    if (len >= 8 && (!memcmp(b, "II*\0", 4) || !memcmp(b, "MM\0*", 4))) { *n = len; return b; }
    if (len < 4 || b[0] != 0xFF || b[1] != 0xD8) return NULL;
    for (int64_t p = 2; p + 4 <= len && b[p] == 0xFF;) {
        int m = b[p + 1]; uint32_t sl = b[p + 2] << 8 | b[p + 3];
        if (m == 0xDA || m == 0xD9 || sl < 2 || p + 2 + sl > len) return NULL;
        if (m == 0xE1 && sl >= 8 && !memcmp(b + p + 4, "Exif\0\0", 6)) { *n = sl - 8; return b + p + 10; }
        p += 2 + sl;
    }
    return NULL;
}

uint32_t GetFileMetadataClb(cs_stream *stream, void (*cb)(const void *data, int size)) {
    int64_t len; uint32_t n;
    unsigned char *b = cs_read_all(stream, &len);
    if (!b) return RET_FAIL;
    const unsigned char *t = find_tiff(b, len, &n);
    if (!t) { free(b); return RET_NO_DATA; }
    tiff x = { t, n, t[0] == 'I' };
    int ret = RET_FAIL;
    if (n >= 8 && (!memcmp(t, "II*\0", 4) || !memcmp(t, "MM\0*", 4)) && !read_ifd(&x, rd(&x, 4, 4), CAT_IMAGE, 0)) {
        buf_t out = {0};
        buf_i32(&out, CAT_COUNT);
        for (int i = 0; i < CAT_COUNT; i++) put_str(&out, cat_keys[i]);
        buf_i32(&out, x.count);
        buf_add(&out, x.props.p, x.props.n);
        cb(out.p, out.n);
        free(out.p);
        ret = RET_OK;
    }
    free(x.props.p); free(b);
    return ret;
}
