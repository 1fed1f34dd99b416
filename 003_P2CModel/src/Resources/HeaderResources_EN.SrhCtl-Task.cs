/*
 * Supplies English interface captions as static read-only string properties, one per resource key.
 * They cover the search settings tabs, stream property views, the stream editor, the subscription
 * notice, the hash table views and elapsed-time text. Every getter passes a fixed dotted key and
 * the class's resourceCulture to ResourceManager.GetString and returns what that call yields. No
 * text is stored in these members, so the properties share only those two class members and can be
 * read in any order. Each property name is its key with every dot replaced by an underscore.
 */
namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        /// <summary>
        /// Begins nine access-right captions, one for each pairing of User, Group and Others with
        /// Read, Write and Execute. Only the quoted key reaches the resource lookup, never the
        /// property name. The text "SrhCtl.StFileSystem.chkArGroupExecute" must therefore match an
        /// entry exactly, including case, because ResourceManager compares names case-sensitively
        /// unless IgnoreCase is set. If no culture in the fallback chain has the entry, GetString
        /// returns null instead of throwing.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkArGroupExecute {
            get {
                // GetString starts at resourceCulture and falls back through parent cultures to
                // the neutral resources. When resourceCulture is null, the current UI culture of
                // the calling thread is used instead. If no resource set can be located at all,
                // the call throws MissingManifestResourceException rather than returning null, so
                // a broken resource embedding surfaces here on first read.
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArGroupExecute", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArGroupRead {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArGroupRead", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArGroupWrite {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArGroupWrite", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Others row follows the Group row only because entries are sorted by key. "Others"
        /// sorts before "User" alphabetically, so the nine captions do not run in a User, Group,
        /// Others order. The order of these properties has no effect on lookups.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkArOthersExecute {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArOthersExecute", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArOthersRead {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArOthersRead", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArOthersWrite {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArOthersWrite", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property leaves the lookup unchanged, because the getter uses the literal
        /// key. Changing the literal without renaming the entry in the resource data makes the
        /// getter return null. Editing both together keeps the caption working.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkArUserExecute {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArUserExecute", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArUserRead {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArUserRead", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkArUserWrite {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkArUserWrite", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts a few single captions, chkExifData and chkExtractedText, that sit between the
        /// access-right run and the attribute run purely through key ordering. Each one is an
        /// independent lookup with no link to its neighbours.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkExifData {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkExifData", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkExtractedText {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkExtractedText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins ten attribute captions, from chkFaArchive to chkFaSystem. Every read performs a
        /// fresh GetString call; nothing is cached in this class. Once the ResourceManager has
        /// loaded the resource set for a culture, later reads cost a lookup in that loaded set
        /// rather than another load. Reading a caption repeatedly, for example once per row of a
        /// list, repeats the lookup each time.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFaArchive {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaArchive", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaCompressed {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaCompressed", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkFaDirectory and chkFfDirectory further down are different keys. The two captions can
        /// therefore hold different texts, and editing one leaves the other as it was. Merging them
        /// would need both callers changed to one property.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFaDirectory {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaDirectory", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaEncrypted {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaEncrypted", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaHidden {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaHidden", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key segment chkFaNoIndexedContent is passed exactly as written. A property whose
        /// name contains several capitalised words still maps one-to-one to a key of the same
        /// spelling, with only dots and underscores differing.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFaNoIndexedContent {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaNoIndexedContent", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaReadOnly {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaReadOnly", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaReparsePoint {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaReparsePoint", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkFaSparseFile sorts after chkFaReparsePoint because "S" follows "R". The run is
        /// ordered by the full key text, not by any grouping of meaning.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFaSparseFile {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaSparseFile", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFaSystem {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFaSystem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins eight captions whose key segment starts with chkFf, from chkFfBlockDevice to
        /// chkFfWhiteout. Like all getters here, each returns null rather than an empty string when
        /// its entry is missing. Code that concatenates or measures the caption must allow for
        /// null.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFfBlockDevice {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfBlockDevice", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfCharacterDevice {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfCharacterDevice", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfDirectory {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfDirectory", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfFifo {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfFifo", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfRegularFile {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfRegularFile", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfSymbolicLink {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfSymbolicLink", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFfUnixSocket {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfUnixSocket", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkFfWhiteout closes the chkFf run because "W" is the highest leading letter among its
        /// eight keys.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFfWhiteout {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFfWhiteout", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkFiInvisible, chkFileBody, chkFileNames, chkFileSlack and chkFiLocked are interleaved,
        /// which shows that ordering ignores case. Comparing "chkfii" with "chkfil", "i" comes
        /// first. Comparing "chkfiles" with "chkfilo", "e" comes first. A purely ordinal sort would
        /// put every uppercase "L" before every lowercase "l" and group these differently.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFiInvisible {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFiInvisible", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFileBody {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFileBody", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkFileNames and chkFileBody are separate entries with no shared text. Changing the
        /// wording of one has no effect on the other.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkFileNames {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFileNames", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFileSlack {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFileSlack", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFiLocked {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFiLocked", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkFiNameLocked {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkFiNameLocked", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins three captions with the chkPe prefix: chkPeGroupId, chkPeStickyBit and
        /// chkPeUserId. They are ordered G, S, U by their keys, which is unrelated to the order of
        /// the access-right captions above.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkPeGroupId {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkPeGroupId", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkPeStickyBit {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkPeStickyBit", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkPeUserId {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkPeUserId", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the mixed casing RAWph exactly. Because lookup is case-sensitive by
        /// default, writing "chkRawphData" in the resource data would not match this getter.
        /// </summary>
        internal static string SrhCtl_StFileSystem_chkRAWphData {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkRAWphData", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_chkUnallocatedSpace {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.chkUnallocatedSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins captions whose key segment starts with gb under SrhCtl.StFileSystem. The middle
        /// segment of each key ties a caption to one section. For example,
        /// "SrhCtl.StFileSystem.gbAccessRights" and a key of the same ending under another section
        /// would be unrelated entries.
        /// </summary>
        internal static string SrhCtl_StFileSystem_gbAccessRights {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbAccessRights", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_gbCommonParameters {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbCommonParameters", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_gbDateParameters {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbDateParameters", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_gbFileAttributes {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbFileAttributes", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_gbFileFormat {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbFileFormat", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_gbFinderInfo {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbFinderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// gbProcessExecution is followed by keys starting with lab and then tab. Within the
        /// StFileSystem section, keys are ordered by their last segment, so all chk keys come
        /// first, then gb, lab and tab.
        /// </summary>
        internal static string SrhCtl_StFileSystem_gbProcessExecution {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.gbProcessExecution", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_labLanguage {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.labLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        /// labSearchIn here, gbSearchIn under StKeywordCommon and gbSearchIn under StRegistryData
        /// are three distinct keys. The two gb keys differ only in the middle segment, so each
        /// section can word its caption independently.
        /// </summary>
        internal static string SrhCtl_StFileSystem_labSearchIn {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.labSearchIn", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_tabFileAttributes {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.tabFileAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        /// tabName appears under StFileSystem, StKeywordCommon, StRegistryData and StSearchArea,
        /// giving four properties with the same final segment. For example,
        /// "SrhCtl.StRegistryData.tabName" maps to SrhCtl_StRegistryData_tabName. Copying a getter
        /// from one section to another without changing the middle segment would return the wrong
        /// section's text.
        /// </summary>
        internal static string SrhCtl_StFileSystem_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.tabName", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StFileSystem_tabSearchTextScope {
            get {
                return ResourceManager.GetString("SrhCtl.StFileSystem.tabSearchTextScope", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the StKeywordCommon section. Because "StK" sorts before "StR" and "StS", this
        /// section falls between the file system and registry sections regardless of any order the
        /// tabs have on screen.
        /// </summary>
        internal static string SrhCtl_StKeywordCommon_btnLoadWords {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.btnLoadWords", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkAttachmentFileNames {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkAttachmentFileNames", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkAttachments {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkAttachments", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkBody {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkBody", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkCalendars {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkCalendars", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkContacts {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkContacts", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkOtherLocations {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkOtherLocations", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkRecipients, chkSender and chkSubject are independent keys within StKeywordCommon.
        /// None of these getters depends on another having been read first.
        /// </summary>
        internal static string SrhCtl_StKeywordCommon_chkRecipients {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkRecipients", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkSender {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkSender", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_chkSubject {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkSubject", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkWholeWord sorts last among the chk keys of this section, ahead of the gb keys,
        /// following the same last-segment ordering used in StFileSystem.
        /// </summary>
        internal static string SrhCtl_StKeywordCommon_chkWholeWord {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.chkWholeWord", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_gbSearchFor {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.gbSearchFor", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_gbSearchIn {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.gbSearchIn", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StKeywordCommon_labSearchWhat {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.labSearchWhat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ends the StKeywordCommon section with its tabName key. This property is distinct from
        /// SrhCtl_StFileSystem_tabName even though the two getters differ only in the middle
        /// segment of the literal.
        /// </summary>
        internal static string SrhCtl_StKeywordCommon_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StKeywordCommon.tabName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the StRegistryData section, beginning with chkKeyNames. The chkValueData and
        /// chkValueNames captions come after all the chkReg captions because "V" follows "R" in the
        /// last segment.
        /// </summary>
        internal static string SrhCtl_StRegistryData_chkKeyNames {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkKeyNames", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins twelve captions whose key segment starts with chkReg. Each maps one key to one
        /// property in the same way as elsewhere, so adding a new value type means adding both a
        /// resource entry and a getter with the matching literal.
        /// </summary>
        internal static string SrhCtl_StRegistryData_chkRegBinary {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegBinary", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegDword {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegDword", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkRegDwordBigEndian follows chkRegDword because a key that is a prefix of another sorts
        /// first. Both remain separate lookups with separate texts.
        /// </summary>
        internal static string SrhCtl_StRegistryData_chkRegDwordBigEndian {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegDwordBigEndian", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegExpandSz {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegExpandSz", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegFullResourceDescriptor {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegFullResourceDescriptor", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegLink {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegLink", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegMultiSz {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegMultiSz", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegNone {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegNone", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegQword {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegQword", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegResourceList {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegResourceList", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkRegResourceReqList sorts after chkRegResourceList because "R" follows "L" at the
        /// first differing character. The two names share a long prefix, so a mistyped literal here
        /// would silently fetch the neighbouring caption or null.
        /// </summary>
        internal static string SrhCtl_StRegistryData_chkRegResourceReqList {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegResourceReqList", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkRegSz {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkRegSz", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkValueData {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkValueData", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_chkValueNames {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.chkValueNames", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the gb captions of the registry section, ordered Dword, Other, Search, String by
        /// their last segment. gbSearchIn sits between them only because of that ordering.
        /// </summary>
        internal static string SrhCtl_StRegistryData_gbDwordValueTypes {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.gbDwordValueTypes", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_gbOtherValueTypes {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.gbOtherValueTypes", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_gbSearchIn {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.gbSearchIn", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_gbStringValueTypes {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.gbStringValueTypes", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StRegistryData_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StRegistryData.tabName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the StSearchArea section, the last of the SrhCtl sections in this part of the
        /// class, beginning with chkArchives. chkAutoDetect and chkCheckDigitalSignatures share
        /// this run only through key order.
        /// </summary>
        internal static string SrhCtl_StSearchArea_chkArchives {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkArchives", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkAutoDetect {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkAutoDetect", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkChats {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkChats", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkCheckDigitalSignatures {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkCheckDigitalSignatures", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkDatabases {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkDatabases", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkDocuments {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkDocuments", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkEmail {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkEmail", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkEncrypted here and chkFaEncrypted in StFileSystem are unrelated keys. Each returns
        /// its own resource text, so a change to one caption does not carry over to the other.
        /// </summary>
        internal static string SrhCtl_StSearchArea_chkEncrypted {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkEncrypted", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkExecutable {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkExecutable", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkGraphics {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkGraphics", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkMultimedia {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkMultimedia", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins captions whose key segment starts with chkRec, which follow chkMultimedia and
        /// precede chkSpreadsheets because the whole key is sorted. chkRecArchives is a different
        /// key from chkArchives at the top of this section, so the two captions can differ.
        /// </summary>
        internal static string SrhCtl_StSearchArea_chkRecArchives {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecArchives", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecChatDatabases {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecChatDatabases", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecDiskImages {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecDiskImages", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecEmailDatabases {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecEmailDatabases", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecFileStorages {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecFileStorages", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecInternetBrowserData {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecInternetBrowserData", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkRecRegistryData {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecRegistryData", resourceCulture);
            }
        }
        
        /// <summary>
        /// chkRecSQLiteDatabases keeps its internal capitals exactly. A resource entry spelled with
        /// different casing would not be found by this getter.
        /// </summary>
        internal static string SrhCtl_StSearchArea_chkRecSQLiteDatabases {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkRecSQLiteDatabases", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkSpreadsheets {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkSpreadsheets", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkText {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkText", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkUnknown {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkUnknown", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_chkXml {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.chkXml", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_gbDataType {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.gbDataType", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_gbRecursiveSearch {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.gbRecursiveSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the lab captions of StSearchArea. Like every getter here, these return the stored
        /// text unchanged; no trimming, substitution or formatting happens in this class.
        /// </summary>
        internal static string SrhCtl_StSearchArea_labNoteMasks {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.labNoteMasks", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_labNoteRecursive {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.labNoteRecursive", resourceCulture);
            }
        }
        
        internal static string SrhCtl_StSearchArea_labUseFileMask {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.labUseFileMask", resourceCulture);
            }
        }
        
        /// <summary>
        /// Closes the SrhCtl keys in this part of the class. The Stream keys that follow sort after
        /// them because "Sr" precedes "St".
        /// </summary>
        internal static string SrhCtl_StSearchArea_tabName {
            get {
                return ResourceManager.GetString("SrhCtl.StSearchArea.tabName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts keys with two segments, such as "Stream.Properties.Category", instead of the
        /// three segments used by the SrhCtl keys. The mapping rule is unchanged: each dot becomes
        /// an underscore, giving Stream_Properties_Category.
        /// </summary>
        internal static string Stream_Properties_Category {
            get {
                return ResourceManager.GetString("Stream.Properties.Category", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_FormatId {
            get {
                return ResourceManager.GetString("Stream.Properties.FormatId", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_IsProperty {
            get {
                return ResourceManager.GetString("Stream.Properties.IsProperty", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_IsRandomStream {
            get {
                return ResourceManager.GetString("Stream.Properties.IsRandomStream", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_Length {
            get {
                return ResourceManager.GetString("Stream.Properties.Length", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_Name {
            get {
                return ResourceManager.GetString("Stream.Properties.Name", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_Value {
            get {
                return ResourceManager.GetString("Stream.Properties.Value", resourceCulture);
            }
        }
        
        internal static string Stream_Properties_ViewStream {
            get {
                return ResourceManager.GetString("Stream.Properties.ViewStream", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits in a key are kept verbatim. "Stream.Properties.ViewStream1Kb" maps to
        /// Stream_Properties_ViewStream1Kb and is a separate entry from ViewStream above it, so
        /// each has its own text.
        /// </summary>
        internal static string Stream_Properties_ViewStream1Kb {
            get {
                return ResourceManager.GetString("Stream.Properties.ViewStream1Kb", resourceCulture);
            }
        }
        
        /// <summary>
        /// StreamEditor keys come after the Stream.Properties keys. "Stream." sorts before
        /// "StreamE" because "." has a lower character value than any letter.
        /// </summary>
        internal static string StreamEditor_buttonSaveToFile {
            get {
                return ResourceManager.GetString("StreamEditor.buttonSaveToFile", resourceCulture);
            }
        }
        
        internal static string StreamEditor_SavingFileStatus {
            get {
                return ResourceManager.GetString("StreamEditor.SavingFileStatus", resourceCulture);
            }
        }
        
        internal static string StreamEditor_Title {
            get {
                return ResourceManager.GetString("StreamEditor.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// StreamsViewControl_Title and StreamEditor_Title are two keys with the same final segment
        /// under different prefixes, so each window or control title is looked up on its own.
        /// </summary>
        internal static string StreamsViewControl_Title {
            get {
                return ResourceManager.GetString("StreamsViewControl.Title", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_btExtend {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.btExtend", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_btLater {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.btLater", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_cbDoNotShow {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.cbDoNotShow", resourceCulture);
            }
        }
        
        /// <summary>
        /// SubscriptionExpiredForm.lbMain.False and SubscriptionExpiredForm.lbMain.True are two
        /// independent entries, and nothing in this class chooses between them. Both must exist in
        /// the resource data, or the missing one reads as null.
        /// </summary>
        internal static string SubscriptionExpiredForm_lbMain_False {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.lbMain.False", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_lbMain_True {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.lbMain.True", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_lbNote {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.lbNote", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Title pair follows the same scheme as the lbMain pair: the key suffixes ".False" and
        /// ".True" become "_False" and "_True" in the property names, and each is looked up
        /// separately.
        /// </summary>
        internal static string SubscriptionExpiredForm_Title_False {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.Title.False", resourceCulture);
            }
        }
        
        internal static string SubscriptionExpiredForm_Title_True {
            get {
                return ResourceManager.GetString("SubscriptionExpiredForm.Title.True", resourceCulture);
            }
        }
        
        /// <summary>
        /// TablesContextMenu_AddMd5 and TablesRootContextMenu_AddMd5 read different keys. A menu
        /// can therefore show different wording depending on which of the two properties it uses,
        /// and editing one entry leaves the other unchanged.
        /// </summary>
        internal static string TablesContextMenu_AddMd5 {
            get {
                return ResourceManager.GetString("TablesContextMenu.AddMd5", resourceCulture);
            }
        }
        
        internal static string TablesContextMenu_DeleteGroup {
            get {
                return ResourceManager.GetString("TablesContextMenu.DeleteGroup", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_AddMd5 {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.AddMd5", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_DeleteAllGroups {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.DeleteAllGroups", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_ExportMd5 {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.ExportMd5", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_MakeValid {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.MakeValid", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_menuItemDetachDatabase {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.menuItemDetachDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// RebalanceIndices and RebalanceIndicesProcess share a prefix but are distinct entries.
        /// The longer key sorts second because the shorter key is its prefix.
        /// </summary>
        internal static string TablesRootContextMenu_RebalanceIndices {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.RebalanceIndices", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_RebalanceIndicesProcess {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.RebalanceIndicesProcess", resourceCulture);
            }
        }
        
        internal static string TablesRootContextMenu_RemoveDatabase {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.RemoveDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveDatabaseFromCompanion follows RemoveDatabase for the same prefix reason. Each
        /// returns its own text.
        /// </summary>
        internal static string TablesRootContextMenu_RemoveDatabaseFromCompanion {
            get {
                return ResourceManager.GetString("TablesRootContextMenu.RemoveDatabaseFromCompanion", resourceCulture);
            }
        }
        
        /// <summary>
        /// TableView keys follow TablesRootContextMenu keys, which confirms that ordering ignores
        /// case. "tables" sorts before "tablev" when case is ignored, whereas an ordinal comparison
        /// would put uppercase "V" before lowercase "s".
        /// </summary>
        internal static string TableView_buttonFirst {
            get {
                return ResourceManager.GetString("TableView.buttonFirst", resourceCulture);
            }
        }
        
        internal static string TableView_buttonLast {
            get {
                return ResourceManager.GetString("TableView.buttonLast", resourceCulture);
            }
        }
        
        internal static string TableView_buttonNext {
            get {
                return ResourceManager.GetString("TableView.buttonNext", resourceCulture);
            }
        }
        
        internal static string TableView_buttonPrev {
            get {
                return ResourceManager.GetString("TableView.buttonPrev", resourceCulture);
            }
        }
        
        /// <summary>
        /// EditDescriptionForMd5 and miEditDescription later in this section are different keys, so
        /// the two pieces of text can be worded independently.
        /// </summary>
        internal static string TableView_EditDescriptionForMd5 {
            get {
                return ResourceManager.GetString("TableView.EditDescriptionForMd5", resourceCulture);
            }
        }
        
        internal static string TableView_headerDescription {
            get {
                return ResourceManager.GetString("TableView.headerDescription", resourceCulture);
            }
        }
        
        internal static string TableView_headerMd5 {
            get {
                return ResourceManager.GetString("TableView.headerMd5", resourceCulture);
            }
        }
        
        internal static string TableView_labelCurrent {
            get {
                return ResourceManager.GetString("TableView.labelCurrent", resourceCulture);
            }
        }
        
        internal static string TableView_labelDescription {
            get {
                return ResourceManager.GetString("TableView.labelDescription", resourceCulture);
            }
        }
        
        internal static string TableView_labelItemsOnPage {
            get {
                return ResourceManager.GetString("TableView.labelItemsOnPage", resourceCulture);
            }
        }
        
        internal static string TableView_labelMd5 {
            get {
                return ResourceManager.GetString("TableView.labelMd5", resourceCulture);
            }
        }
        
        internal static string TableView_labelSorting {
            get {
                return ResourceManager.GetString("TableView.labelSorting", resourceCulture);
            }
        }
        
        internal static string TableView_labelTotal {
            get {
                return ResourceManager.GetString("TableView.labelTotal", resourceCulture);
            }
        }
        
        internal static string TableView_miCopyToClipBoard {
            get {
                return ResourceManager.GetString("TableView.miCopyToClipBoard", resourceCulture);
            }
        }
        
        internal static string TableView_miDelete {
            get {
                return ResourceManager.GetString("TableView.miDelete", resourceCulture);
            }
        }
        
        internal static string TableView_miEditDescription {
            get {
                return ResourceManager.GetString("TableView.miEditDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// NoRecordsFound is returned as stored. Whether it ends up empty, null or worded
        /// differently depends only on the resource data for the culture the lookup resolves to.
        /// </summary>
        internal static string TableView_NoRecordsFound {
            get {
                return ResourceManager.GetString("TableView.NoRecordsFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// SortingAscending and SortingDescending are two separate lookups. Nothing here links them
        /// to labelSorting or to each other.
        /// </summary>
        internal static string TableView_SortingAscending {
            get {
                return ResourceManager.GetString("TableView.SortingAscending", resourceCulture);
            }
        }
        
        internal static string TableView_SortingDescending {
            get {
                return ResourceManager.GetString("TableView.SortingDescending", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text without applying any arguments. Any placeholders the text may
        /// contain are left as they are by this getter.
        /// </summary>
        internal static string Task_ElapsedTime_Format {
            get {
                return ResourceManager.GetString("Task.ElapsedTime.Format", resourceCulture);
            }
        }
        
        /// <summary>
        /// FormatDays is a separate entry from Format, so each can be translated or edited on its
        /// own. It is also the last key in this part of the class, since "Task" sorts after the
        /// "TableView" keys.
        /// </summary>
        internal static string Task_ElapsedTime_FormatDays {
            get {
                return ResourceManager.GetString("Task.ElapsedTime.FormatDays", resourceCulture);
            }
        }
    }
}
