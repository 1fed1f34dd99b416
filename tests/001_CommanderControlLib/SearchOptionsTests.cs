using System;
using System.Text;
using CommanderControlLib.CmdProcessing;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class SearchOptionsTests
    {
        public SearchOptionsTests() { StartedModel.Get(); }

        [Fact]
        public void KeywordsKeepTheirOperatorsAndADateRangeInItsOwnFormatBecomesAFilter()
        {
            var options = new SearchOptions();
            options.ParseSearchOptions("mail but not spam or {daterange:dd/mm/yyyy} 05/02/2020..07/03/2020");

            Assert.Equal("mail AND NOT spam", Encoding.Unicode.GetString(options.SearchInfo.SearchData));
            var range = Assert.Single(options.SearchInfo.NEMXParams.NEMX_dateTimeFilters);
            Assert.Equal(new DateTime(2020, 2, 5), range.From);
            Assert.Equal(new DateTime(2020, 3, 7), range.To);
        }

        [Fact]
        public void ASingleDateSpansItsDayAndAnOpenEndIsUnbounded()
        {
            var options = new SearchOptions();
            options.ParseSearchOptions("{daterange} 2021/06/10 AND report");
            options.ProcessDateFilter("..2021/06/20", "");
            options.ProcessDateFilter("", "");

            Assert.Equal("report", Encoding.Unicode.GetString(options.SearchInfo.SearchData));
            var filters = options.SearchInfo.NEMXParams.NEMX_dateTimeFilters;
            Assert.Equal(2, filters.Count);
            Assert.Equal(new DateTime(2021, 6, 10), filters[0].From);
            Assert.Equal(new DateTime(2021, 6, 11), filters[0].To);
            Assert.Equal(DateTime.MinValue, filters[1].From);
            Assert.Equal(new DateTime(2021, 6, 20), filters[1].To);
        }

        [Fact]
        public void UnsupportedOperatorsFieldsAndDatesAreRefused()
        {
            Assert.Throws<Exception>(() => new SearchOptions().ParseSearchOptions("a has b"));
            Assert.Throws<Exception>(() => new SearchOptions().ParseSearchOptions("a xor b"));
            Assert.Throws<Exception>(() => new SearchOptions().ProcessField("{size}", "10"));
            Assert.Throws<Exception>(() => new SearchOptions().ProcessField("{daterange:a:b}", "10"));
            Assert.Throws<FormatException>(() => new SearchOptions().ProcessDateFilter("2020-01-01", ""));
        }
    }
}
