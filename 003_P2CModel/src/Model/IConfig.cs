/*
 * Declares the application's settings surface: item and viewer colors, default font and size,
 * worker pool sizes, date and time display, search and thumbnail limits, logging options, default
 * hash databases and assorted feature switches. The color and font-size settings each have a
 * change event declared next to a public On... method of matching name. Some members are get-only,
 * such as FontFactor, LogOptions and the three thumbnail limits, so only the implementation
 * supplies their values.
 */
using System.Drawing;
using static P2CModel.Utils.TimeZones;

namespace P2CModel.Model
{
    public interface IConfig
    {
        Color DefaultItemColor { get; set; }
        Font DefaultFont { get; set; }
        Color DefaultBackgroundColor { get; set; }
        Color IndexedItemColor { get; set; }
        Color HashedItemColor { get; set; }
        Color DeletedItemColor { get; set; }
        Color EmbeddedEvidenceItemColor { get; set; }
        Color MissingItemColor { get; set; }
        Color CompressedItemColor { get; set; }
        Color AddedAfterIndexingItemColor { get; set; }
        Color InvalidExtensionItemColor { get; set; }
        Color TextViewerTextColor { get; set; }
        Color HexViewerTextColor { get; set; }
        Color EMailDataViewerTextColor { get; set; }
        Color RtfDataViewerTextColor { get; set; }
        Color NotAvailableItemColor { get; set; }
        Color NotExistItemColor { get; set; }

        /// <summary>
        /// FontSizeType is byte-based with members 100, 125 and 150; FontFactor beside it is
        /// get-only, so callers cannot set it independently of FontSize.
        /// </summary>
        FontSizeType FontSize { get; set; }
        float FontFactor { get; }

        event ColorOptionsChangedDelegate ColorOptionsChanged;
        void OnColorOptionsChanged();

        event FontSizeOptionsChangedDelegate FontSizeOptionsChanged;
        void OnFontSizeOptionsChanged();

        int LocalPriorityPoolSize { get; set; }
        int LocalWorkPoolSize { get; set; }

        string DateTimeFormat { get; set; }
        TimeConvertionType TimeConvertion { get; set; }
        ZoneInfo PrefferedTimeZone { get; set; }

        int SearchHitsMaxCounter { get; set; }
        int SearchPlacesMaxCounter { get; set; }
        int SendInterval { get; set; }

        ILogOptions LogOptions { get; }

        /// <summary>
        /// The one hash-database list here is get-only, while the NIST and Tallevio default entries
        /// below can both be set.
        /// </summary>
        string[] DefaultHashesDatabasesWithRecommened { get; }
        HashDatabaseInfo DefaultNistDatabase { get; set; }
        HashDatabaseInfo DefaultTallevioDatabase { get; set; }

        int ThumbnailsMaxCountToAdd { get; }
        int ThumbnailsPageSize { get; }
        int ThumbnailsSendLimit { get; }

        string TempFolder { get; set; }
        bool UseSeparateProcess { get; set; }
        bool EnableTaskQueue { get; set; }
        bool EnableTypesTreeUpdate { get; set; }
        ulong SearchMaxHitResults { get; set; }
        bool UseExtensionChecker { get; set; }
        int LimitPstSizeMb { get; set; }
        string DefaultLanguageOCR { get; set; }
        int MalwareSuspiciousHigh { get; set; }
        int MalwareSuspiciousMedium { get; set; }
    }
}
