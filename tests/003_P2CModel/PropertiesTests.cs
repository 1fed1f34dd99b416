using System.Collections.Generic;
using System.IO;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.IECache;
using P2CModel.NodesLogic;
using Security.Tests.CommanderControlLib;
using UtilsLib.PropertyUtils;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class PropertiesTests
    {
        [Fact]
        public void TextWithACharacterAcrossThe1024ByteReadIsReadWhole()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            string text = new string('a', 1023) + "\u00e9b";
            File.WriteAllText(Path.Combine(evidence, "t.txt"), text);
            INode root = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            root.Read();
            using (var stream = ((IFileStreamNode)root.Nodes[0]).GetFileRandomStream())
                Assert.Equal(text, stream.ReadToEnd(System.Text.Encoding.UTF8));
        }

        [Fact]
        public void AFileOfFolderEvidenceShowsEachPropertyUnderItsNameWithItsValue()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "note.txt"), "hello evidence");
            INode root = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            root.Read();
            var properties = new Dictionary<string, object>();
            root.Nodes[0].PropertyBagAccess(bag => { foreach (PropertySpec p in bag.Properties) properties[p.Name] = p.DefaultValue; });
            Assert.Equal(14UL, properties["size"]);
            Assert.Equal(model.ResourceManager.GetHeader("No"), properties["Is Directory"]);
            Assert.Contains("Last Modification Time", properties.Keys);
            model.ActiveCase = null;
        }

        [Fact]
        public void ACacheRecordDetectedAsAPictureNamesThatTypeAsItsType()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "note.txt"), "hello evidence");
            INode root = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            root.Read();
            var record = new IECacheRecordNode(root, ((StorageNode)root.Nodes[0]).Storage.Clone());
            record.SetDetectData(null, new[] { 895 }, null, 14, false);
            Assert.Equal(new[] { DetectHelper.GetDescription(895) }, record.StrTypes);
            model.ActiveCase = null;
        }
    }
}
