using System;
using mm.GUI;
using Xunit;

namespace Security.Tests.mmGUI
{
    /// <summary>Storage log lines through LogNodeParserManager, as StorageLogForm reads them.</summary>
    public class LogParserTests
    {
        [Fact]
        public void FormatOneFileLineGivesTheAcquiredFileAndItsSentence()
        {
            LogNode node = LogNodeParserManager.ParseNode("LogFormat = [1]; LogType = [FileInfo]; Date = [2024-01-02 10:00:00]; " +
                "Path = [E:\\a.txt]; MD5 = [ABC]; Source = [/src/a.txt]; FileAttributes = [Archive]; FileSize = [5]; " +
                "CreationTime = [c]; LastAccessTime = [a]; LastWriteTime = [w]; ");
            Assert.True(node.IsFile);
            Assert.Equal("2024-01-02 10:00:00", node.Date);
            Assert.Equal("E:\\a.txt", node.FileName);
            Assert.Equal("ABC", node.MD5);
            Assert.Equal("5", node.FileSize);
            Assert.Equal("w", node.LastModifyTime);
            Assert.StartsWith("Copy File \"E:\\a.txt\" from \"/src/a.txt\"", node.Message);
            Assert.NotEqual("", node.FullMessage);
        }

        [Fact]
        public void FormatOneInfoLineReadsTheBareDateAndMarksWritableHandles()
        {
            LogNode node = LogNodeParserManager.ParseNode("LogFormat = [1]; LogType = [LogInfo]; Date = 12:00; Message = [Writable handle opened]; ");
            Assert.False(node.IsFile);
            Assert.True(node.IsGetHandle);
            Assert.Equal("12:00", node.Date);
            Assert.Equal("Writable handle opened", node.Message);
        }

        [Fact]
        public void FormatOneWithAnUnknownTypeIsRefused()
        {
            Assert.Throws<Exception>(() => LogNodeParserManager.ParseNode("LogFormat = [1]; LogType = [Other]; "));
        }

        [Fact]
        public void LinesOfNoOrAnotherFormatGoToTheOldParser()
        {
            LogNode node = LogNodeParserManager.ParseNode("[01.02.2024 10:00] Close C:\\dir\\b.doc MD5=0123] FileSize=42 TimeCreated=[t1]");
            Assert.Equal("", node.FullMessage);
            Assert.Equal("01.02.2024 10:00", node.Date);
            Assert.True(node.IsFile);
            Assert.Equal("C:\\dir\\b.doc", node.FileName);
            Assert.Equal("0123", node.MD5);
            Assert.Equal("42", node.FileSize);
            Assert.Equal("t1", node.CreateTime);

            node = LogNodeParserManager.ParseNode("[d] LogFormat = [2]; Message = [x]; ");
            Assert.Equal("d", node.Date);
            Assert.False(node.IsFile);
        }

        [Fact]
        public void OldFormatCloseHandleLineTakesTheBracketedMd5AndFileSize()
        {
            LogNode node = LogNodeParserManager.ParseNode("[10:00] Close handle for C:\\x.bin MD5 [FFEE] file size=7 ");
            Assert.Equal("C:\\x.bin", node.FileName);
            Assert.Equal("FFEE", node.MD5);
            Assert.Equal("7", node.FileSize);
        }

        [Fact]
        public void OldFormatLinesWithoutAClosedDateOrMd5AreRefused()
        {
            Assert.ThrowsAny<ArgumentException>(() => LogNodeParserManager.ParseNode("no date here"));
            Assert.ThrowsAny<ArgumentException>(() => LogNodeParserManager.ParseNode("[10:00] Close C:\\x.bin"));
        }
    }
}
