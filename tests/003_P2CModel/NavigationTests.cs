using System.IO;
using System.Threading.Tasks;
using P2CModel.Model;
using P2CModel.NodesLogic;
using Security.Tests.CommanderControlLib;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class NavigationTests
    {
        [Fact]
        public void SearchingAChildOfAnEvidenceFolderMovedAwayEndsWithNothingFound()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(Path.Combine(evidence, "sub"));
            var root = (StorageNode)FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            Directory.Move(evidence, evidence + "2");
            Task<INode> search = Task.Run(() => root.NavigateTillFound("sub"));
            Assert.True(search.Wait(30000));
            Assert.Null(search.Result);
            model.ActiveCase = null;
        }
    }
}
