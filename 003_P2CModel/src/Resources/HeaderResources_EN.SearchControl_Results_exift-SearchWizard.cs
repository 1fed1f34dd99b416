namespace P2CModel.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class HeaderResources_EN {
        
        /// <summary>
        ///   Looks up a localized string similar to SamplesPerPixel.
        /// </summary>
        internal static string SearchControl_Results_exift_SamplesPerPixel {
            get {
                // The key passed to GetString must match the resource name exactly, character for
                // character. The property name is only the C# form of that key: dots, spaces,
                // hyphens and slashes in the key become underscores. Renaming this property leaves
                // the lookup unchanged. Editing the key string breaks the lookup unless the
                // resource entry is renamed too.
                return ResourceManager.GetString("SearchControl.Results.exift.SamplesPerPixel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturation.
        /// </summary>
        internal static string SearchControl_Results_exift_Saturation {
            get {
                // ResourceManager.GetString returns null, not an exception, when no entry with
                // this key exists for the culture or any of its fallbacks. A column header bound
                // to this value would then be empty rather than failing.
                return ResourceManager.GetString("SearchControl.Results.exift.Saturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SceneCaptureType.
        /// </summary>
        internal static string SearchControl_Results_exift_SceneCaptureType {
            get {
                // Each access performs a fresh lookup with the culture passed in. A label read
                // once and cached elsewhere will not follow a later change of that culture.
                return ResourceManager.GetString("SearchControl.Results.exift.SceneCaptureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SceneType.
        /// </summary>
        internal static string SearchControl_Results_exift_SceneType {
            get {
                // The lookup is case-sensitive by default, so "SceneType" and "scenetype" would be
                // two different resource names.
                return ResourceManager.GetString("SearchControl.Results.exift.SceneType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Self-timer.
        /// </summary>
        internal static string SearchControl_Results_exift_Self_timer {
            get {
                // The key keeps the hyphen of "Self-timer", while the property uses an underscore
                // because a hyphen is not legal in a C# identifier. Search for the key text, not
                // the property name, when renaming the resource.
                return ResourceManager.GetString("SearchControl.Results.exift.Self-timer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensing method.
        /// </summary>
        internal static string SearchControl_Results_exift_SensingMethod {
            get {
                // The key is "SensingMethod" without a space, while the stored label has one.
                // Display text and key are independent, so rewording the label never needs a code
                // change.
                return ResourceManager.GetString("SearchControl.Results.exift.SensingMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SequenceNumber.
        /// </summary>
        internal static string SearchControl_Results_exift_SequenceNumber {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SequenceNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sharpness.
        /// </summary>
        internal static string SearchControl_Results_exift_Sharpness {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Sharpness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shot ISO.
        /// </summary>
        internal static string SearchControl_Results_exift_ShotISO {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.ShotISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ShutterSpeedValue.
        /// </summary>
        internal static string SearchControl_Results_exift_ShutterSpeedValue {
            get {
                // Like the other exift entries, this getter only yields a header text. It formats
                // no value and does no conversion of the underlying field.
                return ResourceManager.GetString("SearchControl.Results.exift.ShutterSpeedValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slow shutter.
        /// </summary>
        internal static string SearchControl_Results_exift_SlowShutter {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SlowShutter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software.
        /// </summary>
        internal static string SearchControl_Results_exift_Software {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.Software", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spatial frequency response.
        /// </summary>
        internal static string SearchControl_Results_exift_SpatialFrequencyResponse {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SpatialFrequencyResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectral sensitivity.
        /// </summary>
        internal static string SearchControl_Results_exift_SpectralSensitivity {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SpectralSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StripByteCounts.
        /// </summary>
        internal static string SearchControl_Results_exift_StripByteCounts {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.StripByteCounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StripOffsets.
        /// </summary>
        internal static string SearchControl_Results_exift_StripOffsets {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.StripOffsets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sub IFDs offset.
        /// </summary>
        internal static string SearchControl_Results_exift_SubIFDs {
            get {
                // The key ends in "SubIFDs", but the label shown to the user reads "Sub IFDs
                // offset". Any code matching headers by displayed text must use the label, not the
                // key.
                return ResourceManager.GetString("SearchControl.Results.exift.SubIFDs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SubjectArea.
        /// </summary>
        internal static string SearchControl_Results_exift_SubjectArea {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubjectArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject distance.
        /// </summary>
        internal static string SearchControl_Results_exift_SubjectDistance {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubjectDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject distance range.
        /// </summary>
        internal static string SearchControl_Results_exift_SubjectDistanceRange {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubjectDistanceRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject location.
        /// </summary>
        internal static string SearchControl_Results_exift_SubjectLocation {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubjectLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SubsecTime.
        /// </summary>
        internal static string SearchControl_Results_exift_SubsecTime {
            get {
                // The key spells "SubsecTime" with a lower-case s, while its two neighbours use
                // "SubSec". Because lookup is case-sensitive, each key must be kept exactly as it
                // is stored.
                return ResourceManager.GetString("SearchControl.Results.exift.SubsecTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SubSecTimeDigitized.
        /// </summary>
        internal static string SearchControl_Results_exift_SubSecTimeDigitized {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubSecTimeDigitized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SubSecTimeOriginal.
        /// </summary>
        internal static string SearchControl_Results_exift_SubSecTimeOriginal {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.SubSecTimeOriginal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target aperture.
        /// </summary>
        internal static string SearchControl_Results_exift_TargetAperture {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.TargetAperture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target exposure time.
        /// </summary>
        internal static string SearchControl_Results_exift_TargetExposureTime {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.TargetExposureTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TIFF/EPStandardID.
        /// </summary>
        internal static string SearchControl_Results_exift_TIFF_EPStandardID {
            get {
                // The key contains a slash ("TIFF/EPStandardID"), which the property name turns
                // into an underscore. The slash must stay in the string for the lookup to find the
                // entry.
                return ResourceManager.GetString("SearchControl.Results.exift.TIFF/EPStandardID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone offset of EXIF date/time.
        /// </summary>
        internal static string SearchControl_Results_exift_TimeZoneOffset {
            get {
                // The key holds only "TimeZoneOffset". The longer wording about EXIF date/time
                // lives entirely in the stored label.
                return ResourceManager.GetString("SearchControl.Results.exift.TimeZoneOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer function.
        /// </summary>
        internal static string SearchControl_Results_exift_TransferFunction {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.TransferFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer range.
        /// </summary>
        internal static string SearchControl_Results_exift_TransferRange {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.TransferRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User comment.
        /// </summary>
        internal static string SearchControl_Results_exift_UserComment {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.UserComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to White balance.
        /// </summary>
        internal static string SearchControl_Results_exift_WhiteBalance {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.WhiteBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitePoint.
        /// </summary>
        internal static string SearchControl_Results_exift_WhitePoint {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.WhitePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XMP data.
        /// </summary>
        internal static string SearchControl_Results_exift_XMLPacket {
            get {
                // The property and key say "XMLPacket", but the label shown is "XMP data". Key and
                // text deliberately differ here, so neither should be derived from the other.
                return ResourceManager.GetString("SearchControl.Results.exift.XMLPacket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        internal static string SearchControl_Results_exift_XPAuthor {
            get {
                // The XP* keys map to the short labels Author, Comments, Keywords, Subject and
                // Title. Some of these label texts also appear under other keys in this class, so
                // a label alone does not identify its column.
                return ResourceManager.GetString("SearchControl.Results.exift.XPAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        internal static string SearchControl_Results_exift_XPComment {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.XPComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keywords.
        /// </summary>
        internal static string SearchControl_Results_exift_XPKeywords {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.XPKeywords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string SearchControl_Results_exift_XPSubject {
            get {
                // This returns the same text as SearchControl_Results_subject, but through a
                // different key. Changing one resource entry does not change the other.
                return ResourceManager.GetString("SearchControl.Results.exift.XPSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string SearchControl_Results_exift_XPTitle {
            get {
                // This shares the label "Title" with SearchControl_Results_Title, but reads it
                // from its own key.
                return ResourceManager.GetString("SearchControl.Results.exift.XPTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X resolution.
        /// </summary>
        internal static string SearchControl_Results_exift_XResolution {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.XResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YCbCrCoefficients.
        /// </summary>
        internal static string SearchControl_Results_exift_YCbCrCoefficients {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.YCbCrCoefficients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YCbCr positioning.
        /// </summary>
        internal static string SearchControl_Results_exift_YCbCrPositioning {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.YCbCrPositioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YCbCrSubSampling.
        /// </summary>
        internal static string SearchControl_Results_exift_YCbCrSubSampling {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.YCbCrSubSampling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y resolution.
        /// </summary>
        internal static string SearchControl_Results_exift_YResolution {
            get {
                return ResourceManager.GetString("SearchControl.Results.exift.YResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Female Avatar Awards Earned.
        /// </summary>
        internal static string SearchControl_Results_FemaleAvatarAwardsEarned {
            get {
                return ResourceManager.GetString("SearchControl.Results.FemaleAvatarAwardsEarned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        internal static string SearchControl_Results_file_name {
            get {
                // "File name" is stored under three keys: file_name, Filename and
                // general_file_name. Each resource entry must be edited separately to keep them
                // consistent.
                return ResourceManager.GetString("SearchControl.Results.file_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File slack.
        /// </summary>
        internal static string SearchControl_Results_file_slack {
            get {
                // This is distinct from SearchControl_Results_ntfs_file_slack, which carries its
                // own label with an "NTFS" prefix.
                return ResourceManager.GetString("SearchControl.Results.file_slack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        internal static string SearchControl_Results_Filename {
            get {
                // The key "Filename" differs from "file_name" only in its underscore and letter
                // case, and both must exist as separate entries.
                return ResourceManager.GetString("SearchControl.Results.Filename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flags.
        /// </summary>
        internal static string SearchControl_Results_Flags {
            get {
                // SearchControl_Results_TitleFlags returns the same label "Flags" from a separate
                // key.
                return ResourceManager.GetString("SearchControl.Results.Flags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        internal static string SearchControl_Results_from {
            get {
                return ResourceManager.GetString("SearchControl.Results.from", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to url.
        /// </summary>
        internal static string SearchControl_Results_from_visit {
            get {
                // The key is "from_visit", but the stored label is "url". Key and text are
                // unrelated here.
                return ResourceManager.GetString("SearchControl.Results.from_visit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full name.
        /// </summary>
        internal static string SearchControl_Results_full_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.full_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full path.
        /// </summary>
        internal static string SearchControl_Results_full_path {
            get {
                return ResourceManager.GetString("SearchControl.Results.full_path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GamerScore.
        /// </summary>
        internal static string SearchControl_Results_GamerScore {
            get {
                return ResourceManager.GetString("SearchControl.Results.GamerScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GamerScoreUnlocked.
        /// </summary>
        internal static string SearchControl_Results_GamerScoreUnlocked {
            get {
                return ResourceManager.GetString("SearchControl.Results.GamerScoreUnlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        internal static string SearchControl_Results_general_file_name {
            get {
                // This is the third key that yields "File name". Keep it in step with file_name
                // and Filename if the wording changes.
                return ResourceManager.GetString("SearchControl.Results.general_file_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header.
        /// </summary>
        internal static string SearchControl_Results_Header {
            get {
                return ResourceManager.GetString("SearchControl.Results.Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to host key.
        /// </summary>
        internal static string SearchControl_Results_host_key {
            get {
                return ResourceManager.GetString("SearchControl.Results.host_key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_countrycode.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_countrycode {
            get {
                // The icq99_03a keys carry digits and underscores that must be reproduced exactly.
                // The labels echo the raw field names after an "ICQ" prefix.
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_countrycode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_emailaddress.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_emailaddress {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_emailaddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_firstname.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_firstname {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_firstname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_lastname.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_lastname {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_lastname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_nickname.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_nickname {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_nickname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_phonenumber.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_phonenumber {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_phonenumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICQ contact_uin.
        /// </summary>
        internal static string SearchControl_Results_icq99_03a_contact_uin {
            get {
                return ResourceManager.GetString("SearchControl.Results.icq99_03a_contact_uin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        internal static string SearchControl_Results_ID {
            get {
                // This is a short, generic key. It is distinct from ImageID, TitleID and
                // remote_id, which each have their own entries.
                return ResourceManager.GetString("SearchControl.Results.ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ImageID.
        /// </summary>
        internal static string SearchControl_Results_ImageID {
            get {
                return ResourceManager.GetString("SearchControl.Results.ImageID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to local.
        /// </summary>
        internal static string SearchControl_Results_ip_local {
            get {
                // The ip_local and ip_public labels are single lower-case words, so a caller that
                // needs capitalised text must change the resource entry.
                return ResourceManager.GetString("SearchControl.Results.ip_local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to public.
        /// </summary>
        internal static string SearchControl_Results_ip_public {
            get {
                return ResourceManager.GetString("SearchControl.Results.ip_public", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LockedDescription.
        /// </summary>
        internal static string SearchControl_Results_LockedDescription {
            get {
                return ResourceManager.GetString("SearchControl.Results.LockedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to login.
        /// </summary>
        internal static string SearchControl_Results_login {
            get {
                return ResourceManager.GetString("SearchControl.Results.login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long name.
        /// </summary>
        internal static string SearchControl_Results_long_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.long_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Male Avatar Awards Earned.
        /// </summary>
        internal static string SearchControl_Results_MaleAvatarAwardsEarned {
            get {
                return ResourceManager.GetString("SearchControl.Results.MaleAvatarAwardsEarned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message text.
        /// </summary>
        internal static string SearchControl_Results_message_text {
            get {
                // This key contains a space ("message text"), which the property name replaces
                // with an underscore. The space must remain in the string for the lookup to
                // succeed.
                return ResourceManager.GetString("SearchControl.Results.message text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message time.
        /// </summary>
        internal static string SearchControl_Results_message_time {
            get {
                // Like "message text", this key keeps its space; only the identifier uses an
                // underscore.
                return ResourceManager.GetString("SearchControl.Results.message time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Metadata.
        /// </summary>
        internal static string SearchControl_Results_Metadata {
            get {
                return ResourceManager.GetString("SearchControl.Results.Metadata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string SearchControl_Results_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nick.
        /// </summary>
        internal static string SearchControl_Results_nick {
            get {
                // "nick" and "Nickname" are two separate keys with different labels, not case
                // variants of one key.
                return ResourceManager.GetString("SearchControl.Results.nick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nickname.
        /// </summary>
        internal static string SearchControl_Results_Nickname {
            get {
                // Nickname differs from nick by more than case. Both entries must be present.
                return ResourceManager.GetString("SearchControl.Results.Nickname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binary data.
        /// </summary>
        internal static string SearchControl_Results_ntfs_binary {
            get {
                return ResourceManager.GetString("SearchControl.Results.ntfs_binary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NTFS file slack.
        /// </summary>
        internal static string SearchControl_Results_ntfs_file_slack {
            get {
                return ResourceManager.GetString("SearchControl.Results.ntfs_file_slack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GUI node.
        /// </summary>
        internal static string SearchControl_Results_p2c_gui_node {
            get {
                return ResourceManager.GetString("SearchControl.Results.p2c_gui_node", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        internal static string SearchControl_Results_path {
            get {
                return ResourceManager.GetString("SearchControl.Results.path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to posix acl.
        /// </summary>
        internal static string SearchControl_Results_posix {
            get {
                // The key is only "posix", while the label reads "posix acl".
                return ResourceManager.GetString("SearchControl.Results.posix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PropertyName.
        /// </summary>
        internal static string SearchControl_Results_PropertyName {
            get {
                return ResourceManager.GetString("SearchControl.Results.PropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PropertyValue.
        /// </summary>
        internal static string SearchControl_Results_PropertyValue {
            get {
                return ResourceManager.GetString("SearchControl.Results.PropertyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RawHtml.
        /// </summary>
        internal static string SearchControl_Results_RawHtml {
            get {
                return ResourceManager.GetString("SearchControl.Results.RawHtml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rec bcc.
        /// </summary>
        internal static string SearchControl_Results_rec_bcc {
            get {
                // The rec_* labels are inconsistent in case ("Rec bcc", "rec cc", "to"). Each is
                // stored as its own text.
                return ResourceManager.GetString("SearchControl.Results.rec_bcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to rec cc.
        /// </summary>
        internal static string SearchControl_Results_rec_cc {
            get {
                return ResourceManager.GetString("SearchControl.Results.rec_cc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to.
        /// </summary>
        internal static string SearchControl_Results_rec_to {
            get {
                // The key is "rec_to", but the label is only "to".
                return ResourceManager.GetString("SearchControl.Results.rec_to", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to recipient.
        /// </summary>
        internal static string SearchControl_Results_recipient {
            get {
                return ResourceManager.GetString("SearchControl.Results.recipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote id.
        /// </summary>
        internal static string SearchControl_Results_remote_id {
            get {
                return ResourceManager.GetString("SearchControl.Results.remote_id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote nickname.
        /// </summary>
        internal static string SearchControl_Results_remote_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.remote_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to represent_sender_email.
        /// </summary>
        internal static string SearchControl_Results_represent_sender_email {
            get {
                // The represent_sender_* and sender_* labels repeat their raw key names with
                // underscores. Only the resource text needs to change to present friendlier
                // wording.
                return ResourceManager.GetString("SearchControl.Results.represent_sender_email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to represent_sender_name.
        /// </summary>
        internal static string SearchControl_Results_represent_sender_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.represent_sender_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sender.
        /// </summary>
        internal static string SearchControl_Results_sender {
            get {
                return ResourceManager.GetString("SearchControl.Results.sender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sender_email.
        /// </summary>
        internal static string SearchControl_Results_sender_email {
            get {
                return ResourceManager.GetString("SearchControl.Results.sender_email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sender_name.
        /// </summary>
        internal static string SearchControl_Results_sender_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.sender_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sender nick.
        /// </summary>
        internal static string SearchControl_Results_sender_nick {
            get {
                // This key contains a space ("sender nick"), unlike sender_email and sender_name,
                // which use underscores.
                return ResourceManager.GetString("SearchControl.Results.sender nick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short name.
        /// </summary>
        internal static string SearchControl_Results_short_name {
            get {
                return ResourceManager.GetString("SearchControl.Results.short_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string SearchControl_Results_Size {
            get {
                return ResourceManager.GetString("SearchControl.Results.Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skypename.
        /// </summary>
        internal static string SearchControl_Results_skypename {
            get {
                return ResourceManager.GetString("SearchControl.Results.skypename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subcategory.
        /// </summary>
        internal static string SearchControl_Results_Subcategory {
            get {
                return ResourceManager.GetString("SearchControl.Results.Subcategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string SearchControl_Results_subject {
            get {
                return ResourceManager.GetString("SearchControl.Results.subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Term.
        /// </summary>
        internal static string SearchControl_Results_term {
            get {
                return ResourceManager.GetString("SearchControl.Results.term", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        internal static string SearchControl_Results_Text {
            get {
                return ResourceManager.GetString("SearchControl.Results.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        internal static string SearchControl_Results_time {
            get {
                return ResourceManager.GetString("SearchControl.Results.time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string SearchControl_Results_Title {
            get {
                return ResourceManager.GetString("SearchControl.Results.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flags.
        /// </summary>
        internal static string SearchControl_Results_TitleFlags {
            get {
                // The key is TitleFlags, but the label is the plain "Flags" shared with
                // SearchControl_Results_Flags.
                return ResourceManager.GetString("SearchControl.Results.TitleFlags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TitleID.
        /// </summary>
        internal static string SearchControl_Results_TitleID {
            get {
                return ResourceManager.GetString("SearchControl.Results.TitleID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string SearchControl_Results_Type {
            get {
                return ResourceManager.GetString("SearchControl.Results.Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to uid.
        /// </summary>
        internal static string SearchControl_Results_uid {
            get {
                return ResourceManager.GetString("SearchControl.Results.uid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnlockedDescription.
        /// </summary>
        internal static string SearchControl_Results_UnlockedDescription {
            get {
                return ResourceManager.GetString("SearchControl.Results.UnlockedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnlockTime.
        /// </summary>
        internal static string SearchControl_Results_UnlockTime {
            get {
                return ResourceManager.GetString("SearchControl.Results.UnlockTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        internal static string SearchControl_Results_URL {
            get {
                return ResourceManager.GetString("SearchControl.Results.URL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        internal static string SearchControl_Results_User {
            get {
                return ResourceManager.GetString("SearchControl.Results.User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to val_data.
        /// </summary>
        internal static string SearchControl_Results_val_data {
            get {
                return ResourceManager.GetString("SearchControl.Results.val_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to value.
        /// </summary>
        internal static string SearchControl_Results_value {
            get {
                return ResourceManager.GetString("SearchControl.Results.value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to win.
        /// </summary>
        internal static string SearchControl_Results_win {
            get {
                return ResourceManager.GetString("SearchControl.Results.win", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next 100...
        /// </summary>
        internal static string SearchControl_SearchNext {
            get {
                // The label "Next 100..." hard-codes a count in text. If the page size used by the
                // caller changes, this resource must be edited by hand, because nothing here ties
                // the two together.
                return ResourceManager.GetString("SearchControl.SearchNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stream.
        /// </summary>
        internal static string SearchControl_Stream {
            get {
                return ResourceManager.GetString("SearchControl.Stream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Results: {0}-{1} of {2}.
        /// </summary>
        internal static string SearchControl_strPageStatus {
            get {
                // The text is a composite format string with three placeholders, {0}, {1} and {2}.
                // A caller is expected to pass it to String.Format with three arguments. For
                // example, 1, 100 and 250 give "Results: 1-100 of 250". A translation must keep
                // all three placeholders; a missing argument or an extra one makes String.Format
                // throw FormatException.
                return ResourceManager.GetString("SearchControl.strPageStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing...
        /// </summary>
        internal static string SearchControl_strPageStatusProcessing {
            get {
                // This is plain text with no placeholders, so it can be shown as is without
                // formatting.
                return ResourceManager.GetString("SearchControl.strPageStatusProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Results: {0}.
        /// </summary>
        internal static string SearchControl_strResultStatus {
            get {
                // This is a format string with a single {0} placeholder. For example, 42 gives
                // "Results: 42". Translations must keep exactly that one placeholder.
                return ResourceManager.GetString("SearchControl.strResultStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chats.
        /// </summary>
        internal static string SearchControl_tabPageChats {
            get {
                return ResourceManager.GetString("SearchControl.tabPageChats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search phrases.
        /// </summary>
        internal static string SearchControl_tabPageCommon {
            get {
                return ResourceManager.GetString("SearchControl.tabPageCommon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files.
        /// </summary>
        internal static string SearchControl_tabPageFS {
            get {
                // tabPageFS and tabPageNEMX both yield "Files", and their FilterByDates and
                // SearchScope variants also share labels. These are separate keys, so each pair
                // has to be edited together.
                return ResourceManager.GetString("SearchControl.tabPageFS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter by dates.
        /// </summary>
        internal static string SearchControl_tabPageFS_FilterByDates {
            get {
                return ResourceManager.GetString("SearchControl.tabPageFS_FilterByDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search scope.
        /// </summary>
        internal static string SearchControl_tabPageFS_SearchScope {
            get {
                return ResourceManager.GetString("SearchControl.tabPageFS_SearchScope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IE Cache.
        /// </summary>
        internal static string SearchControl_tabPageIE {
            get {
                return ResourceManager.GetString("SearchControl.tabPageIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files.
        /// </summary>
        internal static string SearchControl_tabPageNEMX {
            get {
                // This has the same label as tabPageFS but its own key.
                return ResourceManager.GetString("SearchControl.tabPageNEMX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter by dates.
        /// </summary>
        internal static string SearchControl_tabPageNEMX_FilterByDates {
            get {
                return ResourceManager.GetString("SearchControl.tabPageNEMX_FilterByDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common Discovery.
        /// </summary>
        internal static string SearchControl_tabPageNEMX_NEMX_ED {
            get {
                // This key uses a dot ("tabPageNEMX.NEMX_ED") where the neighbouring NEMX keys use
                // an underscore. Only the exact form stored in the resource file resolves.
                return ResourceManager.GetString("SearchControl.tabPageNEMX.NEMX_ED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search scope.
        /// </summary>
        internal static string SearchControl_tabPageNEMX_SearchScope {
            get {
                return ResourceManager.GetString("SearchControl.tabPageNEMX_SearchScope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registry.
        /// </summary>
        internal static string SearchControl_tabPageRegistry {
            get {
                return ResourceManager.GetString("SearchControl.tabPageRegistry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        internal static string SearchControl_tabPageRtf {
            get {
                // The tab named Rtf is labelled "Text", and the tab named Text is labelled
                // "Custom". The label follows the resource entry, not the control name.
                return ResourceManager.GetString("SearchControl.tabPageRtf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        internal static string SearchControl_tabPageText {
            get {
                // The control name and the displayed text differ here: tabPageText shows "Custom".
                return ResourceManager.GetString("SearchControl.tabPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your search results.
        /// </summary>
        internal static string SearchControl_Title {
            get {
                return ResourceManager.GetString("SearchControl.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload the page with new results.
        /// </summary>
        internal static string SearchControl_toolStripButtonReload {
            get {
                return ResourceManager.GetString("SearchControl.toolStripButtonReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate.
        /// </summary>
        internal static string SearchReportForm_buttonGenerate {
            get {
                return ResourceManager.GetString("SearchReportForm.buttonGenerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export items in folder.
        /// </summary>
        internal static string SearchReportForm_checkBoxExport {
            get {
                return ResourceManager.GetString("SearchReportForm.checkBoxExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On findings page display investigative info.
        /// </summary>
        internal static string SearchReportForm_checkBoxInvInfo {
            get {
                return ResourceManager.GetString("SearchReportForm.checkBoxInvInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Context.
        /// </summary>
        internal static string SearchReportForm_groupBoxContext {
            get {
                return ResourceManager.GetString("SearchReportForm.groupBoxContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report destination.
        /// </summary>
        internal static string SearchReportForm_groupBoxDestination {
            get {
                return ResourceManager.GetString("SearchReportForm.groupBoxDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export type.
        /// </summary>
        internal static string SearchReportForm_groupBoxExportType {
            get {
                return ResourceManager.GetString("SearchReportForm.groupBoxExportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report type.
        /// </summary>
        internal static string SearchReportForm_groupBoxReportType {
            get {
                return ResourceManager.GetString("SearchReportForm.groupBoxReportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate search report.
        /// </summary>
        internal static string SearchReportForm_Header {
            get {
                return ResourceManager.GetString("SearchReportForm.Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After:.
        /// </summary>
        internal static string SearchReportForm_labelContextAfter {
            get {
                return ResourceManager.GetString("SearchReportForm.labelContextAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before:.
        /// </summary>
        internal static string SearchReportForm_labelContextBefore {
            get {
                return ResourceManager.GetString("SearchReportForm.labelContextBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report output directory:.
        /// </summary>
        internal static string SearchReportForm_labelDestination {
            get {
                return ResourceManager.GetString("SearchReportForm.labelDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reporting is optional step in case UI checkbox is checked.
        /// </summary>
        internal static string SearchReportForm_labelNote {
            get {
                // This text is shown verbatim. Rewording it is purely a resource change, because
                // no code reads it.
                return ResourceManager.GetString("SearchReportForm.labelNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate report per:.
        /// </summary>
        internal static string SearchReportForm_labelReportType {
            get {
                return ResourceManager.GetString("SearchReportForm.labelReportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Csv.
        /// </summary>
        internal static string SearchReportForm_radioButtonCsv {
            get {
                // The export-type labels are display text only. Choosing a format must not depend
                // on comparing against these strings, since they change with the resource entry.
                return ResourceManager.GetString("SearchReportForm.radioButtonCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to email folder.
        /// </summary>
        internal static string SearchReportForm_radioButtonEmlExport {
            get {
                return ResourceManager.GetString("SearchReportForm.radioButtonEmlExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Html.
        /// </summary>
        internal static string SearchReportForm_radioButtonHtml {
            get {
                return ResourceManager.GetString("SearchReportForm.radioButtonHtml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to Mht.
        /// </summary>
        internal static string SearchReportForm_radioButtonMhtExport {
            get {
                return ResourceManager.GetString("SearchReportForm.radioButtonMhtExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boolean Search.
        /// </summary>
        internal static string SearchResultReport_SearchMode_BooleanSearch {
            get {
                // The SearchMode and SearchType labels are looked up by fixed keys. Adding a new
                // mode needs a new resource entry and a matching accessor, or its label lookup
                // returns null.
                return ResourceManager.GetString("SearchResultReport.SearchMode.BooleanSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full-text Search.
        /// </summary>
        internal static string SearchResultReport_SearchMode_FullTextSearch {
            get {
                return ResourceManager.GetString("SearchResultReport.SearchMode.FullTextSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regular Expression Search.
        /// </summary>
        internal static string SearchResultReport_SearchMode_RegexSearch {
            get {
                return ResourceManager.GetString("SearchResultReport.SearchMode.RegexSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple Search.
        /// </summary>
        internal static string SearchResultReport_SearchMode_SimpleSearch {
            get {
                return ResourceManager.GetString("SearchResultReport.SearchMode.SimpleSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hex Search.
        /// </summary>
        internal static string SearchResultReport_SearchType_HexSearch {
            get {
                return ResourceManager.GetString("SearchResultReport.SearchType.HexSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Search.
        /// </summary>
        internal static string SearchResultReport_SearchType_TextSearch {
            get {
                return ResourceManager.GetString("SearchResultReport.SearchType.TextSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close eMailExtractor after parsing emx-files.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbCloseEmx {
            get {
                // The label and its tooltip come from two keys: the tooltip key is the label key
                // with ".toolTip" appended. Renaming one without the other leaves the tooltip
                // empty, because GetString returns null.
                return ResourceManager.GetString("SearchWizard.CommonPage.cbCloseEmx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If some emx files can not be opened by emx-importer, application closes.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbCloseEmx_toolTip {
            get {
                // The ".toolTip" suffix is part of the key string. The property name shows it as
                // "_toolTip".
                return ResourceManager.GetString("SearchWizard.CommonPage.cbCloseEmx.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue case processing in case of errors.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbContinueOnError {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbContinueOnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If something goes wrong or fails, log error and proceed with rest is case/processing.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbContinueOnError_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbContinueOnError.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open folder after search.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbOpenFolder {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbOpenFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open folder and select generated result file.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbOpenFolder_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbOpenFolder.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open search result.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbOpenResult {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbOpenResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open result after search in associated application.
        /// </summary>
        internal static string SearchWizard_CommonPage_cbOpenResult_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.cbOpenResult.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please configure output and other module options.
        /// </summary>
        internal static string SearchWizard_CommonPage_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module options.
        /// </summary>
        internal static string SearchWizard_CommonPage_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue on error.
        /// </summary>
        internal static string SearchWizard_CommonPage_lbContinueOnError {
            get {
                return ResourceManager.GetString("SearchWizard.CommonPage.lbContinueOnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module options are additional configuration settings for the current search-case.
        ///The specific settings depends on selected input sources.
        ///Some settings are used by hash analysis module as well.
        ///.
        /// </summary>
        internal static string SearchWizard_CommonPage_ListViewItemText {
            get {
                // The stored text spans several lines and ends with a line holding only ".". Line
                // breaks are kept as they are in the resource value, so any wrapping must account
                // for them.
                return ResourceManager.GetString("SearchWizard.CommonPage.ListViewItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo mode.
        ///Export feature is not available.
        /// </summary>
        internal static string SearchWizard_Demo_Warning {
            get {
                // This is a two-line text. The embedded newline is part of the resource value, so
                // a single-line control will show only what it can fit.
                return ResourceManager.GetString("SearchWizard.Demo.Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please configure output, search parameters and other module options for this search.
        /// </summary>
        internal static string SearchWizard_Filters_HeaderText {
            get {
                return ResourceManager.GetString("SearchWizard.Filters.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search configuration.
        /// </summary>
        internal static string SearchWizard_Filters_HeaderTitle {
            get {
                return ResourceManager.GetString("SearchWizard.Filters.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        internal static string SearchWizard_OutputPage_btBrowse {
            get {
                // The stored label ends in "..." and the summary shows a fourth dot only because
                // the summary adds its own full stop after the text.
                return ResourceManager.GetString("SearchWizard.OutputPage.btBrowse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Md5 exported file names.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbMd5FileNames {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.cbMd5FileNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Names of output files would be MD5 hash from complete path of file.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbMd5FileNames_toolTip {
            get {
                // This tooltip only describes behaviour to the user. Nothing in this accessor
                // computes any hash.
                return ResourceManager.GetString("SearchWizard.OutputPage.cbMd5FileNames.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save mail attachments/Export folder contents.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSaveAttachments {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSaveAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If checked. Save mail attachment/ export folder content.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSaveAttachments_toolTip {
            get {
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSaveAttachments.toolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save hierarchy.
        /// </summary>
        internal static string SearchWizard_OutputPage_cbSaveHierarchy {
            get {
                // This accessor has no matching ".toolTip" entry in this class. A caller that
                // expects a tooltip under the usual suffix would get null from GetString.
                return ResourceManager.GetString("SearchWizard.OutputPage.cbSaveHierarchy", resourceCulture);
            }
        }
    }
}
