using System.Collections.Generic;
using System.IO;
using P2CModel.Model;
using P2CModel.NodesLogic;
using Security.Tests.CommanderControlLib;
using UtilsLib.PropertyUtils;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class PropertiesTests
    {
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
    }
}
