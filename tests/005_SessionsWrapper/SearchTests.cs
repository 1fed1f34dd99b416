using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SessionsWrapper;
using Tarpan.Common;
using Xunit;

namespace Security.Tests.SessionsWrapper
{
    /// <summary>An engine stream over a file the test writes (what 003's RandomNStream hands the viewers).</summary>
    sealed class FileEngineStream : IStream
    {
        [DllImport("P2CNative")] static extern IntPtr GetFileStream([MarshalAs(UnmanagedType.LPWStr)] string path, out IntPtr stream);
        [DllImport("P2CNative")] static extern IntPtr CloseResource(IntPtr self);

        public FileEngineStream(byte[] bytes)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllBytes(path, bytes);
            Assert.Equal(IntPtr.Zero, GetFileStream(path, out IntPtr s));
            NativeStream = s;
        }
        public Stream CsStream => null;
        public IntPtr NativeStream { get; private set; }
        public object Clone() => throw new NotSupportedException();
        public void Dispose() { CloseResource(NativeStream); NativeStream = IntPtr.Zero; }
    }

    public class SearchTests
    {
        [Fact]
        public void HexSearchFindsEveryOccurrenceAndReportsItThroughTheHandler()
        {
            using (var stream = new FileEngineStream(new byte[] { 0, 0xCA, 0xFE, 1, 0xCA, 0xCA, 0xFE }))
            using (var search = new HexSearch(stream, new byte[] { 0xCA, 0xFE }, 0, 1024))
            {
                var reported = new List<HexLocation>();
                search.MatchFounded += m => reported.AddRange(m.Cast<HexLocation>());
                Assert.Equal(2, search.CsSearch.Start());
                Assert.Equal(new long[] { 1, 5 }, search.GetMatches().Select(l => l.start));
                Assert.Equal(new long[] { 1, 5 }, reported.Select(l => l.start));
            }
        }

        static Location[] Boolean(string text, string expression, int matchCase = 0, int wholeWord = 0)
        {
            using (var stream = new FileEngineStream(System.Text.Encoding.UTF8.GetBytes(text)))
            using (var search = new BooleanSearch(stream, new SearchParameters(expression, "en", "UTF-8", 0, matchCase, wholeWord), 1024))
            {
                var reported = new List<Location>();
                search.SearchProcess += (p, m) => reported.AddRange(m.Cast<Location>());
                search.CsSearch.Start();
                Assert.Equal(search.GetMatches(), reported);
                return search.GetMatches();
            }
        }

        [Fact]
        public void BooleanSearchGivesByteAndCharacterPositionsOfTheTermsWhenTheExpressionHolds()
        {
            // "Ёж " is 5 bytes in UTF-8 but 3 characters
            var m = Boolean("Ёж cat, dog; cat", "cat AND (dog OR bird)");
            Assert.Equal(new long[] { 5, 10, 15 }, m.Select(l => l.start));
            Assert.Equal(new long[] { 3, 8, 13 }, m.Select(l => l.u_start));
            Assert.All(m, l => Assert.Equal(3, l.length));
            Assert.Empty(Boolean("Ёж cat, dog", "cat NOT dog"));
        }

        [Fact]
        public void BooleanSearchHonoursCaseAndWholeWords()
        {
            Assert.Single(Boolean("Cat category", "cat", 0, 1));
            Assert.Equal(2, Boolean("Cat category", "cat").Length);
            Assert.Single(Boolean("Cat category", "cat", 1, 0));
            Assert.Equal(2, Boolean("Ёж cat", "ёж").Single().length);
        }
    

        [Fact]
        public void TextViewMapsBytesToCharactersAndConvertsCodePages()
        {
            using (var stream = new FileEngineStream(System.Text.Encoding.UTF8.GetBytes("Ёж cat")))
            using (var indexator = new UnicodeIndexator(stream, "UTF-8", "en", 2))
            {
                indexator.Start();
                Assert.True(indexator.IsReady);
                Assert.Equal(6, indexator.Lenght);
                Assert.Equal(3, indexator.ByteToChar(5));
                Assert.Equal(1, indexator.ByteToChar(3));
                Assert.Equal(2, indexator.CharToFirstByte(1));
                Assert.Equal(3, indexator.CharToLastByte(1));
            }
            byte[] cp1251 = { 0xA8, 0xE6 };
            Assert.Equal(4, EncodingConverter.ConvertToUnicode(cp1251, out byte[] target, "windows-1251", 2));
            Assert.Equal("Ёж", System.Text.Encoding.Unicode.GetString(target));
            Assert.Equal(1, EncodingConverter.GetMaxCharSize("windows-1251"));
            Assert.Equal(2, EncodingConverter.GetMinCharSize("UTF-16LE"));
        }

        [Fact]
        public void IndexationFinishedIsRaisedOnceTheIndexIsReady()
        {
            using (var stream = new FileEngineStream(System.Text.Encoding.UTF8.GetBytes("Ёж cat")))
            using (var indexator = new UnicodeIndexator(stream, "UTF-8", "en", 2))
            {
                bool readyWhenFinished = false;
                indexator.IndexationFinished += (s, e) => readyWhenFinished = indexator.IsReady;
                indexator.Start();
                Assert.True(readyWhenFinished);
            }
        }
    }
}
