/*
 * Serves localized text as static, read-only string properties, each of which passes one fixed key
 * and resourceCulture to ResourceManager.GetString and returns whatever that call yields. The keys
 * cover a remote file dialog, a password prompt, labels for report evidence types, an export title
 * and the pages of a reports wizard. No property stores its text, so every read is a new lookup
 * that uses the value resourceCulture holds at that moment. Callers bind to the property names,
 * while the lookup binds only to the key strings, so the two must be kept in step by hand.
 */
namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        /// <summary>
        /// Each property name is the key with every dot turned into an underscore, so the key
        /// "RemoteFileDialog.AnyFiles" becomes RemoteFileDialog_AnyFiles. Being internal, these
        /// properties are reachable only from code in the same assembly.
        /// </summary>
        internal static string RemoteFileDialog_AnyFiles {
            get {
                // resourceCulture is read on every call and not captured. A culture change made
                // between two reads affects only the later read, and no value from an earlier call
                // is reused.
                return ResourceManager.GetString("RemoteFileDialog.AnyFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property does not change the text it returns, because only the quoted key
        /// reaches GetString. Editing the quoted key, even its case or one dot, makes the lookup
        /// look for a different entry.
        /// </summary>
        internal static string RemoteFileDialog_buttonOpen {
            get {
                return ResourceManager.GetString("RemoteFileDialog.buttonOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other RemoteFileDialog entries, this key has exactly two dot-separated parts,
        /// giving a single underscore in the property name.
        /// </summary>
        internal static string RemoteFileDialog_labelFileName {
            get {
                return ResourceManager.GetString("RemoteFileDialog.labelFileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The part after the dot keeps its original casing in the property name, so
        /// labelFilesOfType stays lower-camel-case even though the property as a whole reads as
        /// Pascal case.
        /// </summary>
        internal static string RemoteFileDialog_labelFilesOfType {
            get {
                return ResourceManager.GetString("RemoteFileDialog.labelFilesOfType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter has no parameters and no branches. A result that differs between calls can
        /// come only from resourceCulture or from the data behind ResourceManager.
        /// </summary>
        internal static string RemoteFileDialog_labelLookIn {
            get {
                return ResourceManager.GetString("RemoteFileDialog.labelLookIn", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four keys with the msi prefix, this one and the three that follow, are separate
        /// entries. Each one is looked up on its own, and none of them is built from another.
        /// </summary>
        internal static string RemoteFileDialog_msiDetails {
            get {
                return ResourceManager.GetString("RemoteFileDialog.msiDetails", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text comes straight from GetString with no formatting, trimming or fallback applied
        /// here. Any placeholder or spacing inside the stored text reaches the caller unchanged.
        /// </summary>
        internal static string RemoteFileDialog_msiLargeIcons {
            get {
                return ResourceManager.GetString("RemoteFileDialog.msiLargeIcons", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property twice with the same culture repeats the lookup. A caller that
        /// reads it many times in a loop pays for a lookup on every read.
        /// </summary>
        internal static string RemoteFileDialog_msiList {
            get {
                return ResourceManager.GetString("RemoteFileDialog.msiList", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same naming rule applies: "RemoteFileDialog.msiTiles" maps to
        /// RemoteFileDialog_msiTiles. If a property name is changed, the key string inside the
        /// getter must stay as it is.
        /// </summary>
        internal static string RemoteFileDialog_msiTiles {
            get {
                return ResourceManager.GetString("RemoteFileDialog.msiTiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "Title", a suffix that other groups below reuse, but each such key is a
        /// distinct entry because the full dotted string differs.
        /// </summary>
        internal static string RemoteFileDialog_Title {
            get {
                return ResourceManager.GetString("RemoteFileDialog.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// A longer final part such as toolStripButtonUpOneLevel changes nothing. The whole string
        /// after the dot is copied into the name as it stands.
        /// </summary>
        internal static string RemoteFileDialog_toolStripButtonUpOneLevel {
            get {
                return ResourceManager.GetString("RemoteFileDialog.toolStripButtonUpOneLevel", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last key with the RemoteFileDialog prefix. The entries that follow use other
        /// prefixes but the same accessor shape.
        /// </summary>
        internal static string RemoteFileDialog_toolStripSplitButtonViews {
            get {
                return ResourceManager.GetString("RemoteFileDialog.toolStripSplitButtonViews", resourceCulture);
            }
        }
        
        /// <summary>
        /// "RepeatPassword" has no dot and no slash, so the property name and the key are
        /// identical. It is the only key in this class with no prefix at all.
        /// </summary>
        internal static string RepeatPassword {
            get {
                return ResourceManager.GetString("RepeatPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys in this group all begin with "Reports.EvidenceTypes." and end in a type identifier.
        /// Both of those dots become underscores, which gives the Reports_EvidenceTypes_ prefix.
        /// </summary>
        internal static string Reports_EvidenceTypes_aol_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.aol_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// Slashes are mapped to underscores as well. The key "Reports.EvidenceTypes.archive/root"
        /// becomes the property Reports_EvidenceTypes_archive_root, and the slash survives only
        /// inside the quoted key.
        /// </summary>
        internal static string Reports_EvidenceTypes_archive_root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.archive/root", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the identifier already uses underscores, as in "bat_plugin". From the property name
        /// alone, an underscore cannot be told apart from a replaced dot or slash.
        /// </summary>
        internal static string Reports_EvidenceTypes_bat_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.bat_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// A key can hold several slashes. "chat/hello/database" contributes two underscores, so
        /// the name grows by one underscore for each separator in the key.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_hello_database {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/hello/database", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because separators collapse to underscores, two keys that differ only in '/' versus '_'
        /// at the same position would produce the same property name. Both could not be exposed
        /// this way in one class.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_icq03b_base_storage {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/icq03b/base_storage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits and underscores inside the identifier are kept as they are. Only the slashes
        /// between the three parts of "chat/icq99_03a/main" are replaced.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_icq99_03a_main {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/icq99_03a/main", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next share the prefix "chat/miranda/" but are separate resource
        /// entries. Changing one of them has no effect on the text returned by the other.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_miranda_base_storage {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/miranda/base_storage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The final segment, owner_storage versus base_storage, is the only part that tells these
        /// two keys apart, so it must match the resource entry exactly.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_miranda_owner_storage {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/miranda/owner_storage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same three-part chat/name/kind layout repeats across this group. Each layout still
        /// needs its own hand-written accessor.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_msn_main {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/msn/main", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys may share their first two slash parts and differ only in the last one. This entry
        /// and the next differ only in their final word.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_skype_database {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/skype/database", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup happens on each read, so a report that prints many rows of this type calls
        /// GetString once per read of this property.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_skype_profile {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/skype/profile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long identifiers like trillian/database_storage are copied in full. Nothing in the
        /// getter shortens or normalizes the key.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_trillian_database_storage {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/trillian/database_storage", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every property here, the returned string is whatever GetString hands back. The
        /// getter adds no check and no default of its own.
        /// </summary>
        internal static string Reports_EvidenceTypes_chat_yahoo_database {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.chat/yahoo/database", resourceCulture);
            }
        }
        
        /// <summary>
        /// Capitalization in the key is kept in the property name. "Chrome/Root" yields
        /// Reports_EvidenceTypes_Chrome_Root, with capitals, while other groups use lower-case
        /// identifiers.
        /// </summary>
        internal static string Reports_EvidenceTypes_Chrome_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.Chrome/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// This identifier ends in "_import", as several others below do. The suffix is part of the
        /// key and carries no special handling in this class.
        /// </summary>
        internal static string Reports_EvidenceTypes_dbx_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.dbx_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// "DSCase/Root" is itself a complete key even though the next key extends it. A key can be
        /// a leaf and also a prefix of another key at the same time.
        /// </summary>
        internal static string Reports_EvidenceTypes_DSCase_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.DSCase/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// "DSCase/Root/IPhoneBackup" is looked up as one whole string. Nothing here falls back to
        /// the shorter "DSCase/Root" entry when this one is absent.
        /// </summary>
        internal static string Reports_EvidenceTypes_DSCase_Root_IPhoneBackup {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.DSCase/Root/IPhoneBackup", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys for edb_2013_import, edb_5.5_import and edb_import are three independent
        /// entries, and no version number is parsed out of them.
        /// </summary>
        internal static string Reports_EvidenceTypes_edb_2013_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.edb_2013_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// A dot inside the identifier also becomes an underscore. The key "edb_5.5_import" maps to
        /// edb_5_5_import, so the property name cannot be turned back into its key.
        /// </summary>
        internal static string Reports_EvidenceTypes_edb_5_5_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.edb_5.5_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// The plain edb_import key is not a fallback for the versioned keys above. Each property
        /// asks only for its own key.
        /// </summary>
        internal static string Reports_EvidenceTypes_edb_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.edb_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "_plugin" entries follow the same flat, one-part identifier pattern as the "_import"
        /// ones, with no slashes.
        /// </summary>
        internal static string Reports_EvidenceTypes_eml_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.eml_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Changing the quoted key here without also changing the matching resource entry points
        /// the lookup at a key that has no entry.
        /// </summary>
        internal static string Reports_EvidenceTypes_emx_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.emx_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the other flat identifiers, only the two dots of the "Reports.EvidenceTypes."
        /// prefix are replaced in the name.
        /// </summary>
        internal static string Reports_EvidenceTypes_eudora_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.eudora_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Slash-separated identifiers such as "EXT/Folder" and "EXT/Root" pair a first part with a
        /// role word. Each pairing is a separate key.
        /// </summary>
        internal static string Reports_EvidenceTypes_EXT_Folder {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.EXT/Folder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ordering in this class has no effect on behavior. Each getter stands alone, and adding
        /// one changes no other.
        /// </summary>
        internal static string Reports_EvidenceTypes_EXT_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.EXT/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// "FAT/Folder" and "FAT/Root" follow the same pairing as the EXT keys above. A new pairing
        /// needs both a resource entry and an accessor.
        /// </summary>
        internal static string Reports_EvidenceTypes_FAT_Folder {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FAT/Folder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The role word keeps its capital letter in both the key and the name, giving FAT_Root
        /// rather than fat_root.
        /// </summary>
        internal static string Reports_EvidenceTypes_FAT_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FAT/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// "FATX/Root" is a separate key, not a variant of "FAT/Root". The lookup matches the whole
        /// string and not a prefix.
        /// </summary>
        internal static string Reports_EvidenceTypes_FATX_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FATX/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long first parts such as FilePropertyStorage are copied unchanged into the name, between
        /// underscores.
        /// </summary>
        internal static string Reports_EvidenceTypes_FilePropertyStorage_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FilePropertyStorage/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three slash parts again. "Firefox/Cache/Root" becomes Firefox_Cache_Root, and the next
        /// key differs only in its middle part.
        /// </summary>
        internal static string Reports_EvidenceTypes_Firefox_Cache_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.Firefox/Cache/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the previous one in its second part only, which shows that the
        /// lookup depends on every segment of the key.
        /// </summary>
        internal static string Reports_EvidenceTypes_Firefox_Places_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.Firefox/Places/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns immediately from GetString. No exception handling here wraps the
        /// lookup, so anything it throws reaches the caller.
        /// </summary>
        internal static string Reports_EvidenceTypes_ForensicContainer_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.ForensicContainer/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four "FS/" keys, Drive, Folder, Partition and Root, are separate entries that share
        /// only their first part.
        /// </summary>
        internal static string Reports_EvidenceTypes_FS_Drive {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FS/Drive", resourceCulture);
            }
        }
        
        /// <summary>
        /// "FS/Folder" is a different key from "NTFS/Folder" and "NFS/Folder" further down. Similar
        /// endings do not link them.
        /// </summary>
        internal static string Reports_EvidenceTypes_FS_Folder {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FS/Folder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read performs its own lookup, so the four FS properties never share a cached
        /// result.
        /// </summary>
        internal static string Reports_EvidenceTypes_FS_Partition {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FS/Partition", resourceCulture);
            }
        }
        
        /// <summary>
        /// "FS/Root" follows the same name mapping: the slash becomes the underscore in
        /// Reports_EvidenceTypes_FS_Root.
        /// </summary>
        internal static string Reports_EvidenceTypes_FS_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.FS/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short identifiers such as "gw_import" are kept exactly. The property name adds only the
        /// Reports_EvidenceTypes_ prefix.
        /// </summary>
        internal static string Reports_EvidenceTypes_gw_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.gw_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// Camel-case identifiers with no separator, such as icq6Import, pass into the name without
        /// any added underscores.
        /// </summary>
        internal static string Reports_EvidenceTypes_icq6Import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.icq6Import", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the previous one by a single digit. A wrong digit in the key would
        /// silently select the other entry's text.
        /// </summary>
        internal static string Reports_EvidenceTypes_icq7Import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.icq7Import", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "ie_cache/" keys split on a slash after an identifier that already holds an
        /// underscore, so ie_cache_cache contains both kinds of origin.
        /// </summary>
        internal static string Reports_EvidenceTypes_ie_cache_cache {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.ie_cache/cache", resourceCulture);
            }
        }
        
        /// <summary>
        /// The final part, cookies, decides which entry is returned. The shared ie_cache prefix
        /// plays no part in the lookup apart from being in the key.
        /// </summary>
        internal static string Reports_EvidenceTypes_ie_cache_cookies {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.ie_cache/cookies", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last of the three ie_cache keys. Each one is read separately and none of them falls
        /// back to another.
        /// </summary>
        internal static string Reports_EvidenceTypes_ie_cache_history {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.ie_cache/history", resourceCulture);
            }
        }
        
        /// <summary>
        /// "jtag/database" uses the same two-part slash form as sqlite/database below, and the two
        /// share nothing but their last word.
        /// </summary>
        internal static string Reports_EvidenceTypes_jtag_database {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.jtag/database", resourceCulture);
            }
        }
        
        /// <summary>
        /// "NFS/Folder" has no matching NFS/Root accessor here. Each role word exists only where a
        /// key has been defined for it.
        /// </summary>
        internal static string Reports_EvidenceTypes_NFS_Folder {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.NFS/Folder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffix "_new" belongs to the identifier. It maps to the property name unchanged and
        /// selects its own entry.
        /// </summary>
        internal static string Reports_EvidenceTypes_nsf_import_new {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.nsf_import_new", resourceCulture);
            }
        }
        
        /// <summary>
        /// "NTFS/Folder" and "NTFS/Root" give NTFS_Folder and NTFS_Root. The case of both parts is
        /// kept.
        /// </summary>
        internal static string Reports_EvidenceTypes_NTFS_Folder {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.NTFS/Folder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every accessor, this one depends on resourceCulture at the time of the call, so the
        /// same report code can yield different text under different cultures.
        /// </summary>
        internal static string Reports_EvidenceTypes_NTFS_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.NTFS/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// "pst_import" is one more flat import identifier with the same single-segment handling.
        /// </summary>
        internal static string Reports_EvidenceTypes_pst_import {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.pst_import", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Registry/Root" is looked up only under this exact spelling and capitalization.
        /// </summary>
        internal static string Reports_EvidenceTypes_Registry_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.Registry/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lower-case two-part keys like "sqlite/database" map to lower-case name segments. Nothing
        /// here changes their case.
        /// </summary>
        internal static string Reports_EvidenceTypes_sqlite_database {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.sqlite/database", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Storage/Root" is a distinct key from "FilePropertyStorage/Root". Sharing the Root
        /// ending does not make them related.
        /// </summary>
        internal static string Reports_EvidenceTypes_Storage_Root {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.Storage/Root", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last two evidence-type keys end in "_plugin", matching the earlier plugin entries in
        /// form.
        /// </summary>
        internal static string Reports_EvidenceTypes_thunderbird_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.thunderbird_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// "windows_mail_plugin" already contains underscores, so its property name looks the same
        /// as if those had been dots or slashes.
        /// </summary>
        internal static string Reports_EvidenceTypes_windows_mail_plugin {
            get {
                return ResourceManager.GetString("Reports.EvidenceTypes.windows_mail_plugin", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key sits directly under "Reports." and not under "Reports.EvidenceTypes.", so its
        /// name has just one underscore.
        /// </summary>
        internal static string Reports_ExportInfoTitle {
            get {
                return ResourceManager.GetString("Reports.ExportInfoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportsWizard keys have three dot parts, wizard, page and control, so the property names
        /// contain two underscores, as in ReportsWizard_BookmarksPage_checkBoxAddProperties.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_checkBoxAddProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.checkBoxAddProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long control names are copied in full, and the length of the key has no effect on how
        /// the lookup is made.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_checkBoxExportFilesAddLinksToBookmarks {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.checkBoxExportFilesAddLinksToBookmarks", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each page's control captions are separate entries, and they are looked up one read at a
        /// time.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_checkBoxInsertThumbnails {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.checkBoxInsertThumbnails", resourceCulture);
            }
        }
        
        /// <summary>
        /// HeaderText and HeaderTitle are distinct keys that recur on several pages. The page part
        /// of the key keeps them apart.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Without the page part, every page's HeaderTitle would map to the same key, so the middle
        /// segment is what gives each page its own text.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The label texts in this group are returned as stored, and any punctuation or colon
        /// belongs to the resource data.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_labelBookmarksProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.labelBookmarksProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Changing this property's name breaks the callers that read it but leaves the text
        /// unchanged. Changing the key does the reverse.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_labelBookmarksToInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.labelBookmarksToInclude", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three radio-button keys on this page, All, Checked and DontInclude, are separate
        /// entries with nothing shared between them.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_radioButtonAll {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.radioButtonAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// "radioButtonChecked" here and "radioButtonChatChecked" on the chat page differ in their
        /// page part and their last part.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_radioButtonChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.radioButtonChecked", resourceCulture);
            }
        }
        
        /// <summary>
        /// A "radioButtonDontInclude" key also appears under FilesystemTypesPage. The two are
        /// different entries because their page parts differ.
        /// </summary>
        internal static string ReportsWizard_BookmarksPage_radioButtonDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.BookmarksPage.radioButtonDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChatDBEvidencesPage keys follow the same three-part form, so this one maps to
        /// ReportsWizard_ChatDBEvidencesPage_checkBoxIncludePictures.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_checkBoxIncludePictures {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.checkBoxIncludePictures", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header keys repeat here under the chat page prefix and return that page's own text.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// A page title is looked up on each read, so a culture change before the wizard page is
        /// shown is reflected in the title.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The label keys on this page have their own names and are not shared with the bookmarks
        /// page.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_labelChatDBToInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.labelChatDBToInclude", resourceCulture);
            }
        }
        
        /// <summary>
        /// labelProperties exists on both this page and FilesPropertiesPage. Only the page part of
        /// the key tells the two apart.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_labelProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.labelProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Property captions such as PropertyReceived and PropertyTo are ordinary keys and need no
        /// special handling here.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_PropertyReceived {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.PropertyReceived", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the previous one only in its last part. A typo there would return
        /// a different caption or none.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_PropertyTo {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.PropertyTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The chat radio-button keys put "Chat" inside the control name, for example
        /// radioButtonChatAll, and that word is part of the key.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_radioButtonChatAll {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.radioButtonChatAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each radio-button caption is fetched separately, so the three options do not have to
        /// come from one lookup.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_radioButtonChatChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.radioButtonChatChecked", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last ChatDBEvidencesPage key. The form-level keys for EditInvestigatorForm follow.
        /// </summary>
        internal static string ReportsWizard_ChatDBEvidencesPage_radioButtonChatDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.ChatDBEvidencesPage.radioButtonChatDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        /// EditInvestigatorForm keys use the same three-part layout even though the middle part
        /// names a form and not a page.
        /// </summary>
        internal static string ReportsWizard_EditInvestigatorForm_CheckBoxText {
            get {
                return ResourceManager.GetString("ReportsWizard.EditInvestigatorForm.CheckBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        /// This HeaderText belongs to the form, not to a wizard page, and is kept apart by its
        /// middle segment.
        /// </summary>
        internal static string ReportsWizard_EditInvestigatorForm_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.EditInvestigatorForm.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The form's Title key ends the EditInvestigatorForm group.
        /// </summary>
        internal static string ReportsWizard_EditInvestigatorForm_Title {
            get {
                return ResourceManager.GetString("ReportsWizard.EditInvestigatorForm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// A two-part ReportsWizard key, so this property name has a single underscore.
        /// </summary>
        internal static string ReportsWizard_FETitle {
            get {
                return ResourceManager.GetString("ReportsWizard.FETitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// FilesPropertiesPage has the largest set of keys in this class, covering buttons, check
        /// boxes, property captions and headers.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_buttonFilters {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.buttonFilters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Check-box captions are returned as stored. Whether a box starts checked is not set here.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_checkBoxExifInfo {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.checkBoxExifInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// buttonFilters and checkBoxFilters are separate keys, and the control-type prefix in each
        /// is part of the key.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_checkBoxFilters {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.checkBoxFilters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every caption here, this text is looked up afresh on each read with the current
        /// resourceCulture.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_checkBoxIncludeAttr {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.checkBoxIncludeAttr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key has no formatting placeholders added by this getter. Any that exist belong to
        /// the stored text.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_checkBoxIncludeGraphics {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.checkBoxIncludeGraphics", resourceCulture);
            }
        }
        
        /// <summary>
        /// "CommonProperties" is a complete key and also the prefix of the four-part keys below, so
        /// reading it never returns the child captions.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four-part keys give three underscores:
        /// "ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength" becomes
        /// ReportsWizard_FilesPropertiesPage_CommonProperties_AllocatedLength.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_AllocatedLength {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each CommonProperties child, such as Archive, is fetched by its full four-part key and
        /// not built from the parent key.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Archive {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Archive", resourceCulture);
            }
        }
        
        /// <summary>
        /// Time-related captions, CreationTime, LastAccessTime and LastModificationTime, are three
        /// independent entries.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_CreationTime {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.CreationTime", resourceCulture);
            }
        }

        /// <summary>
        /// The captions are only text. Nothing in this getter reads or formats the file property
        /// the caption names.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Deleted {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Deleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding a new common property caption needs both a resource entry under this prefix and a
        /// new accessor like this one.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Directory {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Directory", resourceCulture);
            }
        }
        
        /// <summary>
        /// The child keys keep their Pascal-case final part, so Hidden maps to _Hidden in the
        /// property name.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Hidden {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Hidden", resourceCulture);
            }
        }
        
        /// <summary>
        /// LastAccessTime and LastModificationTime share a prefix but are matched only as whole
        /// keys, so neither stands in for the other.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_LastAccessTime {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.LastAccessTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// As elsewhere, the property name cannot be turned back into the key, because underscores
        /// came from dots here.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_LastModificationTime {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.LastModificationTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// A very short final part like Name works the same as longer ones.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Name {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReadOnly here is the last word of a key, unrelated to the C# readonly keyword, and is
        /// looked up as plain text.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_ReadOnly {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.ReadOnly", resourceCulture);
            }
        }

        /// <summary>
        /// Size is the last four-part key. The entries after it go back to three parts.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_CommonProperties_Size {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.CommonProperties.Size", resourceCulture);
            }
        }

        /// <summary>
        /// The file-system property group keys, ExtFileProperties, FATProperties,
        /// FSObjectProperties, HFSProperties and NTFSProperties, sit at the page level, not under
        /// CommonProperties.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_ExtFileProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.ExtFileProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is three parts long, so its name has two underscores, unlike the four-part
        /// CommonProperties children.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_FATProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.FATProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Page-level keys and CommonProperties children can share words without sharing entries.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_FSObjectProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.FSObjectProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header keys for this page follow the same per-page pattern as the bookmarks and chat
        /// pages.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// A missing resource entry for this key would show up only when the property is read,
        /// since nothing here checks keys ahead of time.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Captions are read one at a time, and no method here returns a whole group of keys at
        /// once.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_HFSProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.HFSProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// This labelProperties is the FilesPropertiesPage entry, distinct from the chat page's key
        /// of the same last part.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_labelProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.labelProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last FilesPropertiesPage key. FilesystemTypesPage keys follow.
        /// </summary>
        internal static string ReportsWizard_FilesPropertiesPage_NTFSProperties {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesPropertiesPage.NTFSProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// FilesystemTypesPage has its own HeaderText and HeaderTitle entries under its page part.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the other titles, the text depends on resourceCulture at the time of the read.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label keys on this page end in labelCheckAdd and labelNote, each looked up as a whole
        /// string.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_labelCheckAdd {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.labelCheckAdd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Any line breaks a longer note contains come from the resource data unchanged.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_labelNote {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.labelNote", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five radio-button keys follow on this page. Each caption comes from its own entry.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_radioButtonAsItIs {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.radioButtonAsItIs", resourceCulture);
            }
        }
        
        /// <summary>
        /// AsItIs and ByTypes are separate options with separate keys, and the caption text does
        /// not tie one to the other.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_radioButtonByTypes {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.radioButtonByTypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second "radioButtonDontInclude" key, kept apart from the BookmarksPage one
        /// by the page part.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_radioButtonDontInclude {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.radioButtonDontInclude", resourceCulture);
            }
        }
        
        /// <summary>
        /// IncludeAll and IncludeChecked end the FilesystemTypesPage radio-button keys.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_radioButtonIncludeAll {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.radioButtonIncludeAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// Changing this key to match another page's caption would not share the entry. It would
        /// only look up that other key.
        /// </summary>
        internal static string ReportsWizard_FilesystemTypesPage_radioButtonIncludeChecked {
            get {
                return ResourceManager.GetString("ReportsWizard.FilesystemTypesPage.radioButtonIncludeChecked", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FilterTab key has three parts, giving a name with two underscores.
        /// </summary>
        internal static string ReportsWizard_FilterTab_Title {
            get {
                return ResourceManager.GetString("ReportsWizard.FilterTab.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// GeneralOptionsPage keys begin here, with buttons, check boxes, labels, a link and
        /// report-type radio buttons.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_buttonBrowse {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.buttonBrowse", resourceCulture);
            }
        }
        
        /// <summary>
        /// Button captions are plain strings, and nothing here ties them to an action.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_buttonEdit {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.buttonEdit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each check-box caption is looked up on demand and is not kept after the call returns.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_checkBoxIncludeInvestigatorInfo {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.checkBoxIncludeInvestigatorInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The control-type prefix "checkBox" is part of the key and must be spelled exactly.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_checkBoxIncludeVfs {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.checkBoxIncludeVfs", resourceCulture);
            }
        }
        
        /// <summary>
        /// This caption is fetched with the culture current at read time, like all others in this
        /// class.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_checkBoxOpenReportOnFinish {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.checkBoxOpenReportOnFinish", resourceCulture);
            }
        }
        
        /// <summary>
        /// The header pair for GeneralOptionsPage follows the same naming as the other pages.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The title differs from HeaderText only in its last part, and each has its own entry.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_HeaderTitle {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.HeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label captions come back as stored, with any wording tied to other controls kept inside
        /// the resource text.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_labelClickEditButton {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.labelClickEditButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// The folder label key ends in labelDestinationFolder. Nothing here checks any path.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_labelDestinationFolder {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.labelDestinationFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// labelTypes captions the report-type choices whose keys follow.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_labelTypes {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.labelTypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The link-label key uses the prefix linkLb, taken as written into both the key and the
        /// name.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_linkLbViewExample {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.linkLbViewExample", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each report type has a caption key and a ".ToolTip" key. The ToolTip suffix adds a
        /// fourth part, so it gives a third underscore.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonCsvReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonCsvReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// "ReportsWizard.GeneralOptionsPage.radioButtonCsvReport.ToolTip" maps to this name. The
        /// caption key without the suffix is a separate entry above.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonCsvReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonCsvReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and tooltip come from two lookups, so either text can change without touching
        /// the other.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonEmailReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonEmailReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// A tooltip key is not derived from its caption key at run time. Both strings are written
        /// out in full.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonEmailReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonEmailReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// HTML report keys follow the same caption and tooltip pairing as the others.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonHTMLReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonHTMLReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming a report type means updating both the caption key and the matching ToolTip key,
        /// each in its own getter.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonHTMLReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonHTMLReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// HTMLTreeReport is a different key from HTMLReport, though one name begins with the
        /// other, and it is matched as a whole key.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonHTMLTreeReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonHTMLTreeReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tooltip for the tree report is looked up under its own four-part key.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonHTMLTreeReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonHTMLTreeReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The malware scan results caption follows the same pattern as the other report-type
        /// captions.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonMalwareScanResultsReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonMalwareScanResultsReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// As everywhere here, the tooltip text is returned without any check on what GetString
        /// produced.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonMalwareScanResultsReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonMalwareScanResultsReport.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last report-type caption key, for the RTF simple text option.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonRTFSimpleTextReport {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonRTFSimpleTextReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// This final accessor pairs with the caption above through its ".ToolTip" suffix, and like
        /// all the others it looks the key up on every read.
        /// </summary>
        internal static string ReportsWizard_GeneralOptionsPage_radioButtonRTFSimpleTextReport_ToolTip {
            get {
                return ResourceManager.GetString("ReportsWizard.GeneralOptionsPage.radioButtonRTFSimpleTextReport.ToolTip", resourceCulture);
            }
        }
    }
}
