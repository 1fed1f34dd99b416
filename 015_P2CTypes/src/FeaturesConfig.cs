using System;

namespace P2CTypes
{
    /// <summary>
    /// Each value is a separate bit so features can be combined with OR.
    /// </summary>
    [FlagsAttribute]
    public enum FeatureType
    {
        Sorting = 0x01, KeywordIndexing = 0x02, OCR = 0x04, MalwareDetect = 0x08
    }

    public class FeaturesConfig
    {
        /// <summary>
        /// DO NOT MOVE TO UPL_OPTIONS (LINK) !!! 
        /// </summary>
        public const FeatureType EnabledFeatures = FeatureType.Sorting | FeatureType.KeywordIndexing | FeatureType.OCR | FeatureType.MalwareDetect;
    }
}
