namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {
        
        internal static string SearchControl_Results_contacts_city_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_city_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_company {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_company", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_country {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_country", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_country_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_country_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_email {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_email", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_fax {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_fax", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_fax_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_fax_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_first_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_first_name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_full_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_full_name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_last_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_last_name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_mobile {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_mobile", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_mobile_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_mobile_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_nick_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_nick_name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_notes {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_notes", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_other_mails {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_other_mails", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_other_phones {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_other_phones", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_other_web {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_other_web", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_phone {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_phone", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_phone_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_phone_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_state {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_state", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_state_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_state_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_title {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_title", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_web {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_web", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_web_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_web_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_zip {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_zip", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_contacts_zip_work {
            get {
                return ResourceManager.GetString("SearchControl.Results.contacts_zip_work", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ContactUIN {
            get {
                return ResourceManager.GetString("SearchControl.Results.ContactUIN", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_converted_text {
            get {
                return ResourceManager.GetString("SearchControl.Results.converted_text", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_Dir {
            get {
                return ResourceManager.GetString("SearchControl.Results.Dir", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_display_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.display_name", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_dos {
            get {
                return ResourceManager.GetString("SearchControl.Results.dos", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_e_mail_address {
            get {
                return ResourceManager.GetString("SearchControl.Results.e-mail_address", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_element_id {
            get {
                return ResourceManager.GetString("SearchControl.Results.element_id", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_empty {
            get {
                return ResourceManager.GetString("SearchControl.Results.empty", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_encoding {
            get {
                return ResourceManager.GetString("SearchControl.Results.encoding", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_exif {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.exif", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_general {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.general", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_gps {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.gps", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_image {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.image", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_interoperability {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.interoperability", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exif_ifdn_maker_notes {
            get {
                return ResourceManager.GetString("SearchControl.Results.exif.ifdn.maker_notes", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_ExifData {
            get {
                return ResourceManager.GetString("SearchControl.Results.ExifData", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_AFPoint {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.AFPoint", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ApertureValue {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ApertureValue", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Artist {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Artist", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_AutoISO {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.AutoISO", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_BatteryLevel {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.BatteryLevel", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_BitsPerSample {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.BitsPerSample", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_BrightnessValue {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.BrightnessValue", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_CFAPattern {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.CFAPattern", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_CFARepeatPatternDim {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.CFARepeatPatternDim", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ColorSpace {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ColorSpace", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ComponentsConfiguration {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ComponentsConfiguration", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_CompressedBitsPerPixel {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.CompressedBitsPerPixel", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Compression {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Compression", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Contrast {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Contrast", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Copyright {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Copyright", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_CustomRendered {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.CustomRendered", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DateTime {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DateTime", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DateTimeDigitized {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DateTimeDigitized", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DateTimeOriginal {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DateTimeOriginal", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DeviceSettingDescription {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DeviceSettingDescription", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DigitalZoom {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DigitalZoom", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DigitalZoomRatio {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DigitalZoomRatio", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DocumentName {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DocumentName", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_DriveMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.DriveMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_EasyShootingMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.EasyShootingMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExifIfdPointer {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExifIfdPointer", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExifVersion {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExifVersion", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureBiasValue {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureBiasValue", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureCompensation {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureCompensation", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureIndex {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureIndex", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureProgram {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureProgram", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ExposureTime {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ExposureTime", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FileSource {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FileSource", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FillOrder {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FillOrder", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FirmwareVersion {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FirmwareVersion", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Flash {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Flash", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FlashEnergy {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FlashEnergy", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FlashGuideNumber {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FlashGuideNumber", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FlashMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FlashMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FlashPixVersion {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FlashPixVersion", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FNumber {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FNumber", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalLength {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalLength", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalLengthIn35mmFilm {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalLengthIn35mmFilm", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalPlaneResolutionUnit {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalPlaneResolutionUnit", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalPlaneXResolution {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalPlaneXResolution", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalPlaneXSize {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalPlaneXSize", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalPlaneYResolution {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalPlaneYResolution", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalPlaneYSize {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalPlaneYSize", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocalType {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocalType", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocusMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocusMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_FocusRange {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.FocusRange", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GainControl {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GainControl", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Gamma {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Gamma", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSAltitude {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSAltitude", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSAltitudeRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSAltitudeRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSAreaInformation {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSAreaInformation", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDateStamp {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDateStamp", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestBearing {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestBearing", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestBearingRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestBearingRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestDistance {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestDistance", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestDistanceRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestDistanceRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestLatitude {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestLatitude", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestLatitudeRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestLatitudeRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestLongitude {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestLongitude", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDestLongitudeRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDestLongitudeRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDifferential {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDifferential", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSDOP {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSDOP", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSImgDirection {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSImgDirection", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSImgDirectionRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSImgDirectionRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSInfoIFDPointer {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSInfoIFDPointer", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSLatitude {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSLatitude", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSLatitudeRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSLatitudeRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSLongitude {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSLongitude", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSLongitudeRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSLongitudeRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSMapDatum {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSMapDatum", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSMeasureMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSMeasureMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSProcessingMethod {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSProcessingMethod", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSSatellites {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSSatellites", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSSpeed {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSSpeed", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSSpeedRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSSpeedRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSStatus {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSStatus", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSTimeStamp {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSTimeStamp", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSTrack {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSTrack", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSTrackRef {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSTrackRef", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_GPSVersionID {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.GPSVersionID", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageDescription {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageDescription", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageLength {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageLength", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageNumber {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageNumber", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageResources {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageResources", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageSize {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageSize", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageType {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageType", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageUniqueID {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageUniqueID", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ImageWidth {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ImageWidth", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_InterColorProfile {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.InterColorProfile", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_InteroperabilityIFDPointer {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.InteroperabilityIFDPointer", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_InteroperabilityIndex {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.InteroperabilityIndex", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_InteroperabilityVersion {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.InteroperabilityVersion", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_IPTC_NAA {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.IPTC/NAA", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ISO {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ISO", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ISOSpeedRatings {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ISOSpeedRatings", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_JPEGInterchangeFormat {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.JPEGInterchangeFormat", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_JPEGInterchangeFormatLength {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.JPEGInterchangeFormatLength", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_JPEGProc {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.JPEGProc", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_LightSource {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.LightSource", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_MacroMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.MacroMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Make {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Make", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_MakerNote {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.MakerNote", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_MaxApertureValue {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.MaxApertureValue", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_MeasuredEV {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.MeasuredEV", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_MeteringMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.MeteringMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Model {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Model", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_NewSubfileType {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.NewSubfileType", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_OECF {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.OECF", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Orientation {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Orientation", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_OwnerName {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.OwnerName", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PhotometricInterpretation {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PhotometricInterpretation", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PixelXDimension {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PixelXDimension", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PixelYDimension {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PixelYDimension", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PlanarConfiguration {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PlanarConfiguration", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PrimaryChromaticities {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PrimaryChromaticities", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_PrintImageMatching {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.PrintImageMatching", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_Quality {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Quality", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RecordMode {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RecordMode", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ReferenceBlackWhite {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ReferenceBlackWhite", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RelatedImageFileFormat {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RelatedImageFileFormat", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RelatedImageLength {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RelatedImageLength", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RelatedImageWidth {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RelatedImageWidth", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RelatedSoundFile {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RelatedSoundFile", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_ResolutionUnit {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ResolutionUnit", resourceCulture);
            }
        }
        
        internal static string SearchControl_Results_exift_RowsPerStrip {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.RowsPerStrip", resourceCulture);
            }
        }
    }
}
