/*
 * Loads the Windows time-zone table from the registry once, at type initialization, into AllZones,
 * keyed by registry subkey name. It converts times between UTC and a chosen zone using each zone's
 * TZI data. The raw TZI blob is marshalled into the TZI and SYSTEMTIME structs, and
 * CalculateDSTTransition turns its transition rules into concrete times for the year being
 * converted. Zones can be looked up by key, by display text, or by the system's current standard
 * name.
 */
using System;
using System.Runtime.InteropServices;
using UtilsLib;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Diagnostics;


namespace P2CModel.Utils
{
    public class TimeZones
    {
        /// <summary>
        /// ZoneOffset is in minutes east of UTC, the negated registry bias. Zones from the fallback
        /// or from GetDefaultZone carry a zeroed Tzi, so conversions leave their times unchanged.
        /// </summary>
        public class ZoneInfo
        {
            public int ZoneOffset;
            public string Display;
            public string StandardName;
            public string DaylightName;
            public TZI Tzi;
        }

        public static readonly Dictionary<string, ZoneInfo> AllZones;
        
        static TimeZones()
        {
            AllZones = GetTimeZones();
            // GetTimeZones returns null when any subkey fails to read, so one bad entry replaces
            // the whole table with a single zero-offset entry whose key and display text come from
            // resources. The main model must exist by then.
            if (AllZones == null)
            {
                AllZones = new Dictionary<string, ZoneInfo>();
                ZoneInfo temp = new ZoneInfo();
                temp.Display = Model.Model.MainModel.ResourceManager.GetHeader("TZ.GMTExtendedName");
                temp.ZoneOffset = 0;
                AllZones.Add(Model.Model.MainModel.ResourceManager.GetHeader("TZ.StandartLocalTime"), temp);
            }
        }

        #region "Public Methhods"

        public static string GetCurrentTimeZone()
        {
            string standardName = TimeZone.CurrentTimeZone.StandardName;
            // Returns the key of the first zone whose StandardName matches the system's. With no
            // match, the raw standard name is returned, and it may not be a key of AllZones.
            foreach (var zoneinfo in AllZones)
            {
                if (string.Compare(zoneinfo.Value.StandardName, standardName) == 0)
                    return zoneinfo.Key;
            }
            return standardName;
        }
        
        public static ZoneInfo GetZoneInfoByName(string customZone)
        {
            ZoneInfo temp = null;
            AllZones.TryGetValue(customZone, out temp);            
            return temp;
        }

        public static ZoneInfo GetZoneInfoByPoint(string customPoint)
        {
            foreach (ZoneInfo z in AllZones.Values)
            {
                // Matches the full Display text, and the first zone in enumeration order wins.
                if (z.Display.CompareTo(customPoint) == 0)                
                    return z;                
            }
            return null;
        }

        public static DateTime ConvertTimeFromSpecificZone(DateTime objectTime, ZoneInfo zone)
        {
            // Converts zone local time to UTC following the Windows rule UTC = local + bias. For
            // example, a bias of -60 with a standard bias of 0 turns 13:00 into 12:00.
            DateTime result = objectTime.AddMinutes(zone.Tzi.bias);

            // A zone applies daylight saving only when both transition months are set; otherwise
            // the base bias alone is used.
            if (zone.Tzi.daylightDate.wMonth != 0 && zone.Tzi.standardDate.wMonth != 0)
            {
                //daylight transition
                DateTime daylightTransition = CalculateDSTTransition(ref zone.Tzi.daylightDate, objectTime.Year);
                DateTime standardTrasition = CalculateDSTTransition(ref zone.Tzi.standardDate, objectTime.Year);
                standardTrasition = standardTrasition.Subtract(new TimeSpan(1, 0, 0));

                // When daylight starts before standard time within the year, the daylight bias
                // applies between the two transitions; otherwise it applies outside that interval.
                if (daylightTransition < standardTrasition ? (result >= daylightTransition && result < standardTrasition) : (result >= daylightTransition || result < standardTrasition))
                {
                    result = result.AddMinutes(zone.Tzi.daylightBias);
                }
                else
                {
                    result = result.AddMinutes(zone.Tzi.standardBias);
                }
            }
            return result;
        }

        public static DateTime ConvertTimeToSpecificZone(DateTime objectTime, ZoneInfo zone)
        {
            // This is the inverse of the method above: it converts UTC to zone local time by
            // subtracting the bias and then the daylight or standard bias.
            DateTime result = objectTime.AddMinutes(-zone.Tzi.bias);

            if (zone.Tzi.daylightDate.wMonth != 0 && zone.Tzi.standardDate.wMonth != 0)
            {
                //daylight transition
                DateTime daylightTransition = CalculateDSTTransition(ref zone.Tzi.daylightDate, objectTime.Year);
                DateTime standardTrasition = CalculateDSTTransition(ref zone.Tzi.standardDate, objectTime.Year);
                standardTrasition = standardTrasition.Subtract(new TimeSpan(1, 0, 0));

                if (daylightTransition < standardTrasition ? (result >= daylightTransition && result < standardTrasition) : (result >= daylightTransition || result < standardTrasition))
                {
                    result = result.AddMinutes(-zone.Tzi.daylightBias);
                }
                else
                {
                    result = result.AddMinutes(-zone.Tzi.standardBias);
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors the 44-byte registry TZI value: three 4-byte biases in minutes, followed by the
        /// standard and daylight transition SYSTEMTIMEs. The field order must not change, because
        /// ParseTzi copies bytes straight into the struct.
        /// </summary>
        public struct TZI
        {
            public int bias;
            public int standardBias;
            public int daylightBias;
            public SYSTEMTIME standardDate;
            public SYSTEMTIME daylightDate;
        }

        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        #endregion

        #region "Private Methods"
       
        private static Dictionary<string, ZoneInfo> GetTimeZones()
        {
            try
            {
                using (RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones\"))
                {
                    string[] subKeys = parentKey.GetSubKeyNames();
                    Dictionary<string, ZoneInfo> result = new Dictionary<string, ZoneInfo>(subKeys.Length);

                    for (uint i = 0; i < subKeys.Length; i++)
                    {
                        using (RegistryKey childKey = parentKey.OpenSubKey(subKeys[i]))
                        {
                            // A missing Display, Std, Dlt or TZI value throws here, and the catch
                            // below then discards the whole table.
                            string display = childKey.GetValue("Display").ToString().Trim();
                            byte[] tzi = (byte[])childKey.GetValue("TZI");
                            int offset = GetValueFromBytes(tzi, 0);
                            string std = childKey.GetValue("Std").ToString().Trim();
                            string dlt = childKey.GetValue("Dlt").ToString().Trim();
                            offset *= -1;
                            if (result.ContainsKey(subKeys[i]))
                            {
                                string s1 = System.Text.RegularExpressions.Regex.Replace(result[subKeys[i]].ToString(), @"\(GMT.*?\)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
                                result[subKeys[i]].Display = display + ", " + s1;
                            }
                            else
                            {
                                ZoneInfo info = new ZoneInfo();
                                info.Display = display;
                                info.ZoneOffset = offset;
                                info.DaylightName = dlt;
                                info.StandardName = std;
                                info.Tzi = ParseTzi(tzi);
                                result.Add(subKeys[i], info);
                            }
                        }
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {                
                Trace.WriteLine(ex);
            }
            return null;
        }

        private static TZI ParseTzi(byte[] info)
        {
            // Any size other than that of TZI throws ArgumentException. The array is pinned only
            // while the struct is copied out.
            if (info.Length != Marshal.SizeOf(typeof(TZI)))
            {
                throw new ArgumentException("Information size is incorrect", "info");
            }
            GCHandle handle = GCHandle.Alloc(info, GCHandleType.Pinned);
            try
            {
                return (TZI)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(TZI));
            }
            finally
            {
                handle.Free();
            }
        }

        private static DateTime CalculateDSTTransition(ref SYSTEMTIME st, int year)
        {
            // A wYear of 0 means a recurring rule: wDay is the occurrence (1 to 5) of weekday
            // wDayOfWeek (0 = Sunday) in wMonth, with 5 meaning the last occurrence.
            if (st.wYear == 0)
            {
                //Not absolute, let's calculate
                DateTime monthBegin = new DateTime(year, st.wMonth, 1);
                int weekday = (int)monthBegin.DayOfWeek;
                // Finds the first date in the month that falls on the target weekday. A month
                // starting on Wednesday (3) with a target of Sunday (0) gives 7 - 3 + 0 + 1 = 5.
                int dayAdj = weekday <= st.wDayOfWeek ? st.wDayOfWeek - weekday + 1 : 7 - weekday + st.wDayOfWeek + 1;
                int monthTargetDay = dayAdj + 7 * (st.wDay - 1);
                // Occurrence 5 in that month gives 5 + 28 = 33, which is past the end of a 31-day
                // month, so one week back yields the 26th, the last Sunday.
                if (monthTargetDay > DateTime.DaysInMonth(year, st.wMonth))
                {
                    monthTargetDay -= 7;
                }
                return new DateTime(year, st.wMonth, monthTargetDay, st.wHour, st.wMinute, st.wSecond);
            }
            else
            {
                // For an absolute rule the stored month and day are used, but in the requested
                // year rather than wYear.
                return new DateTime(year, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond);
            }
        }

        public static ZoneInfo GetDefaultZone()
        {
            // Returns a fresh zero-offset entry on each call. Its Tzi is zeroed, so conversions
            // through it change nothing.
            return new ZoneInfo()
            {
                Display = Model.Model.MainModel.ResourceManager.GetHeader("TZ.GMTExtendedName"),
                ZoneOffset = 0,
            };
        }

        private static ushort MakeUShort(byte low, byte high)
        {
            return Convert.ToUInt16(low | high << 8);
        }

        private static int MakeInt(ushort low, ushort high)
        {
            // Combines two 16-bit halves. A high half of 0xFFFF shifts into the sign bit, so
            // negative biases survive: the bytes C4 FF FF FF give -60.
            return Convert.ToInt32(low | high << 16);
        }

        private static int GetValueFromBytes(byte[] data, int offset)
        {
            int result = 0;
            // Reads four bytes at offset as a little-endian int, so data must hold at least offset
            // + 4 bytes.
            ushort low = MakeUShort(data[offset], data[offset + 1]);
            ushort high = MakeUShort(data[offset + 2], data[offset + 3]);
            result = MakeInt(low, high);
            return result;
        }
        #endregion
    }
}
