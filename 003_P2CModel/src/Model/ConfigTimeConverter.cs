/*
 * Converts a DateTime according to the conversion mode held by the injected config, reading that
 * mode on each call instead of caching it.
 */
using System;
using dorlafen.Interfaces;
using P2CModel.Utils;

namespace P2CModel.Model
{
    public class ConfigTimeConverter : ITimeConvertor
    {
        private IConfig config;

        public ConfigTimeConverter(IConfig config)
        {
            this.config = config;
        }

        public DateTime Convert(DateTime time)
        {
            if (this.config.TimeConvertion == TimeConvertionType.Local)
            {
                return time.ToLocalTime();
            }
            else
                if (this.config.TimeConvertion == TimeConvertionType.GTM)
                {
                    return time;
                }
                else
                {
                    // Any mode other than the two checked above goes to the preferred time zone
                    // conversion.
                    return TimeZones.ConvertTimeToSpecificZone(time, this.config.PrefferedTimeZone);
                }
        }
    }
}
