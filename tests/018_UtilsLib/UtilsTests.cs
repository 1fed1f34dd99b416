using System.Globalization;
using System.IO;
using System.Threading;
using UtilsLib.Utills;
using Xunit;

namespace Security.Tests.UtilsLib
{
    public class UtilsTests
    {
        [Fact]
        public void SizesScaleToTheLargestUnitBelowThem()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("1.50 KB", DriveSizeToStringConvertor.sizeStringFromLong(1536, false));
            Assert.Equal("2.00 GB", DriveSizeToStringConvertor.sizeStringFromLong(2L << 30, false));
            Assert.EndsWith(" bytes", DriveSizeToStringConvertor.sizeStringFromLong(1023, true));
            Assert.Contains("(1", DriveSizeToStringConvertor.sizeStringFromLong(1048576, true));
        }

        [Fact]
        public void ExportNamesGetTheNextFreeNumber()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "a.txt");
            Assert.Equal(file, NameChecker.CreateUniqueFileName(file));
            File.WriteAllText(file, "");
            File.WriteAllText(Path.Combine(dir, "a_(2).txt"), "");
            Assert.EndsWith("a_(3).txt", NameChecker.CreateUniqueFileName(file));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ForbiddenCharactersAreReplaced()
        {
            string name = "a/b?c";
            Assert.False(NameChecker.CheckNameAndCorrect(ref name));
            Assert.Equal("a_b_c", name);
            Assert.True(NameChecker.CheckName(name));
        }
    }
}
