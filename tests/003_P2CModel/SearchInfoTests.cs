using System.IO;
using dorlafen.Interfaces;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class SearchInfoTests
    {
        /// <summary>
        /// A search task is saved with the case as XML: every kind of search parameters the search
        /// tab sets (file system, IE cache, file types, registry) has to survive it.
        /// </summary>
        [Fact]
        public void ASearchTaskSavesAndReadsBackEveryKindOfSearchParameters()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Model.MainModel.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            SearchInfo info = new SearchInfo();
            info.FSParams.FS_Language = "deu";
            info.IEParams.m_IE_HitFilter = true;
            info.FileTypesParams.fileTypes.Add(7);
            info.RegSearchParams.SearchRegQword = false;

            string xml = Serializer<SearchSerInfo>.Serialize(new SearchSerInfo { SearchInfo = info });
            SearchInfo back = Serializer<SearchSerInfo>.Deserialize(xml).SearchInfo;

            Assert.Equal("deu", back.FSParams.FS_Language);
            Assert.True(back.IEParams.m_IE_HitFilter);
            Assert.Equal(new byte[] { 7 }, back.FileTypesParams.fileTypes.ToArray());
            Assert.False(back.RegSearchParams.SearchRegQword);
        }
    }
}
