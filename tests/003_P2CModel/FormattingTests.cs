using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using P2CModel.LogLogic;
using P2CModel.Nodes.AuditLog;
using P2CModel.NodesLogic;
using P2CModel.Utils;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class FormattingTests
    {
        [Fact]
        public void FileSizesTakeTheUnitBelowThemAndOtherFormatsPassThrough()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("1.50kB", 1536L.ToFileSize());
            Assert.Equal("1,024.00 B", 1024L.ToFileSize());
            Assert.Equal("3.0MB", string.Format(new FileSizeFormatProvider(), "{0:fs1}", 3L << 20));
            Assert.Equal("0042", string.Format(new FileSizeFormatProvider(), "{0:D4}", 42));
            Assert.Equal("big", string.Format(new FileSizeFormatProvider(), "{0:fs}", "big"));
        }

        [Fact]
        public void ZoneTimesFollowTheBiasAndTheDaylightWindow()
        {
            // UTC+1 with one more hour from the last Sunday of March 2:00 to the last Sunday of October 3:00.
            var zone = new TimeZones.ZoneInfo();
            zone.Tzi.bias = -60;
            zone.Tzi.daylightBias = -60;
            zone.Tzi.daylightDate = new TimeZones.SYSTEMTIME { wMonth = 3, wDayOfWeek = 0, wDay = 5, wHour = 2 };
            zone.Tzi.standardDate = new TimeZones.SYSTEMTIME { wMonth = 10, wDayOfWeek = 0, wDay = 5, wHour = 3 };

            DateTime summer = new DateTime(2020, 7, 1, 12, 0, 0);
            DateTime winter = new DateTime(2020, 1, 1, 12, 0, 0);
            Assert.Equal(summer.AddHours(2), TimeZones.ConvertTimeToSpecificZone(summer, zone));
            Assert.Equal(winter.AddHours(1), TimeZones.ConvertTimeToSpecificZone(winter, zone));
            Assert.Equal(summer, TimeZones.ConvertTimeFromSpecificZone(summer.AddHours(2), zone));
            // The day the clocks go forward: 29 March 2020, before and after 2:00.
            Assert.Equal(1, (TimeZones.ConvertTimeToSpecificZone(new DateTime(2020, 3, 29, 0, 0, 0), zone) - new DateTime(2020, 3, 29, 0, 0, 0)).TotalHours);
            Assert.Equal(2, (TimeZones.ConvertTimeToSpecificZone(new DateTime(2020, 3, 29, 2, 0, 0), zone) - new DateTime(2020, 3, 29, 2, 0, 0)).TotalHours);
        }

        [Fact]
        public void ASouthernZoneKeepsItsDaylightHourAcrossTheNewYear()
        {
            // UTC+10 with one more hour from the first Sunday of October 2:00 to the first Sunday of April 3:00.
            var zone = new TimeZones.ZoneInfo();
            zone.Tzi.bias = -600;
            zone.Tzi.daylightBias = -60;
            zone.Tzi.daylightDate = new TimeZones.SYSTEMTIME { wMonth = 10, wDayOfWeek = 0, wDay = 1, wHour = 2 };
            zone.Tzi.standardDate = new TimeZones.SYSTEMTIME { wMonth = 4, wDayOfWeek = 0, wDay = 1, wHour = 3 };

            DateTime summer = new DateTime(2020, 1, 15, 0, 0, 0);
            DateTime winter = new DateTime(2020, 7, 15, 0, 0, 0);
            Assert.Equal(summer.AddHours(11), TimeZones.ConvertTimeToSpecificZone(summer, zone));
            Assert.Equal(winter.AddHours(10), TimeZones.ConvertTimeToSpecificZone(winter, zone));
            Assert.Equal(summer, TimeZones.ConvertTimeFromSpecificZone(summer.AddHours(11), zone));
        }

        [Fact]
        public void FileAttributeBitsBecomeFlagsAndFatStopsAtItsOwn()
        {
            Assert.Equal(new[] { FileAttributes.ReadOnly, FileAttributes.Archive }, FileAttributesParser.ParseFileAttributes(0x21).ToArray());
            Assert.Empty(FileAttributesParser.ParseFileAttributes(0x40000));
            Assert.Equal(11, FileAttributesParser.AddToPropertyBag(0x800, "attrs", false).Count);
            List<PropertySpec> fat = FileAttributesParser.AddToPropertyBag(0x23, "attrs", true);
            Assert.Equal(5, fat.Count);
            Assert.Equal(new object[] { true, true, false, false, true }, fat.ConvertAll(p => p.DefaultValue).ToArray());
        }

        [Fact]
        public void AuditLogRecordsShowTheirDecodedFieldsAndShortDataFails()
        {
            var records = new ArrayList { Record(1, "C:\\a.txt", "read", "m1", "s1"), Record(2, "C:\\b.txt", "write", "m2", "s2") };
            var root = new AuditLogResultNode(records);
            Assert.Equal(2, root.Nodes.Count);
            INode second = root.Nodes[1];
            Assert.Equal("2", second.Name);
            List<object> values = null;
            second.PropertyBagAccess(bag => values = bag.Properties.ConvertAll(p => p.DefaultValue));
            Assert.Equal(new object[] { "Access", new DateTime(2021, 5, 6), "C:\\b.txt", "write", "m2", "s2" }, values.ToArray());

            var broken = new AuditLogRecord { Id = 3, Category = "Access", Data = new byte[] { 1, 0 } };
            INode node = new AuditLogResultNode(new ArrayList { broken }).Nodes[0];
            Assert.Throws<EndOfStreamException>(() => node.PropertyBagAccess(bag => { }));
        }

        private static AuditLogRecord Record(long id, params string[] fields)
        {
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                foreach (string f in fields)
                    writer.WriteWString(f);
                return new AuditLogRecord { Id = id, Date = new DateTime(2021, 5, 6), Category = "Access", Data = ms.ToArray() };
            }
        }
    }
}
