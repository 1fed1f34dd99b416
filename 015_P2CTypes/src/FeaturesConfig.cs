using System;

namespace P2CTypes
{
    /// <summary>
    /// Each value is a separate bit so features can be combined with OR.
    /// </summary>
    [FlagsAttribute]
    public enum FeatureType
    {
        Sorting = 0x01, KeywordIndexing = 0x02, OCR = 0x04, MalwareDetect = 0x08,
        // The names the other parts use for the same bits, and the features beyond content analysis.
        None = 0, NotDet = None,
        ProcessFileContents = Sorting, FileSignature = Sorting, TextDet = Sorting,
        IndexKeywords = KeywordIndexing, KeywordIndex = KeywordIndexing, feIndex = KeywordIndexing, FF_INDEXSEARCH = KeywordIndexing,
        Malware = MalwareDetect, MalwareScan = MalwareDetect, feVirusTotal = MalwareDetect,
        Hashes = 0x10, FullText = 0x20, Links = 0x40,
        Detection = Sorting | KeywordIndexing | OCR | MalwareDetect,
        All = Detection | Hashes | FullText | Links
    }

    public class FeaturesConfig
    {
        /// <summary>
        /// DO NOT MOVE TO UPL_OPTIONS (LINK) !!! 
        /// </summary>
        public const FeatureType EnabledFeatures = FeatureType.Sorting | FeatureType.KeywordIndexing | FeatureType.OCR | FeatureType.MalwareDetect;
    }
}
