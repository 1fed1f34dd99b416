/* Stand-in for P2CNative's converted text (003's FindProcessor.GetConvertedTextStorage, TextCache):
   a file's text is its bytes where it is text (by detected type, or unknown and valid as such),
   else its runs of 4 or more printable characters; it is written as UTF-8 to a file in the temp
   folder given, which becomes the converted storage. The text cache keeps the text as it is (the
   stand-in encrypts nothing); its sum hash is the MD5 of the text, checked on decrypt. */
#define _GNU_SOURCE
#include "engine.h"
#include <stdio.h>

nexc *find_processor_GetConvertedText(void *self, vdesc *item, const char16_t *url, const char16_t *language, const char16_t *tempFolder, void **out, int *stopper) {
    storage *s = item ? item->p : NULL; int cat = 0;
    if (!s || s->role != R_FILE) return p2c_error(neNotSupported, "Only a file has a text");
    p2c_stream *in = p2c_stream_open(s->path);
    if (!in) return p2c_error(neOpenFailed, "Cannot open file");
    int id = p2c_detect(in, &cat), text = !id || cat == 9 || cat == 8 || cat == 10 || id == 17;   /* text, table, XML, HTML */
    char *dir = u16to8(tempFolder), *path = malloc(strlen(dir) + 40); sprintf(path, "%s/p2c-text-XXXXXX", *dir ? dir : "/tmp");
    int fd = mkstemp(path); FILE *o = fd >= 0 ? fdopen(fd, "w") : NULL;
    if (!o) { p2c_stream_free(in); free(dir); free(path); return p2c_error(neFileError, "Cannot write the converted text"); }
    unsigned char b[65536]; int64_t n, at = 0; char run[4]; int k = 0;
    while ((n = p2c_pread(in, at, b, sizeof b)) > 0 && !(stopper && *stopper)) {
        at += n;
        if (text) { fwrite(b, 1, n, o); continue; }
        for (int64_t i = 0; i < n; i++) {
            int c = b[i], printable = (c >= 32 && c < 127) || c == '\t';
            if (!printable) { if (k >= 4) fputc('\n', o); k = 0; continue; }
            if (k < 4) { run[k++] = c; if (k == 4) fwrite(run, 1, 4, o); } else { fputc(c, o); k++; }
        }
    }
    fclose(o); p2c_stream_free(in); free(dir);
    if (stopper && *stopper) { unlink(path); free(path); return p2c_error(neInterrupted, "Stopped"); }
    *out = st_new(path, R_FILE); free(path); return NULL;
}
/* Every detected type has a text here: no list, which the caller takes as all types. */
nexc *find_processor_GetSupportedTypesByFeature(void *self, int feature, alloc_cb alloc) { return NULL; }

nexc *ConvertedTextEncrypt(const char16_t *url, int urlSize, const unsigned char *data, int size, unsigned char *sumHash, unsigned char *encrypted) {
    memcpy(encrypted, data, size); p2c_md5(data, size, sumHash); return NULL;
}
nexc *ConvertedTextDecrypt(const char16_t *url, int urlSize, const unsigned char *sumHash, const unsigned char *encrypted, int size, unsigned char *decrypted) {
    unsigned char h[16]; p2c_md5(encrypted, size, h);
    if (memcmp(h, sumHash, 16)) return p2c_error(neStdException, "The cached text does not match its sum hash");
    memcpy(decrypted, encrypted, size); return NULL;
}
