using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class TypesPanelTests
    {
        [Fact]
        public void TheTypesPanelOfACaseJustOpenedListsTheCategoriesWhenItsRootExpands()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Case activeCase = Case.Create(Path.Combine(dir, "c1.p2c"), new CaseInfo { CaseName = "c1" });
            model.ActiveCase = activeCase;
            using (var panel = new TypesTreeViewControl())
            {
                panel.CreateControl();
                panel.ActiveCaseChanged(activeCase);
                Stopwatch watch = Stopwatch.StartNew();
                while (!activeCase.TypesRootNode.NodesReaded && watch.ElapsedMilliseconds < 10000)
                    Application.DoEvents();
                panel.TreeView.Nodes[0].Expand();
                Assert.NotEmpty(panel.TreeView.Nodes[0].Nodes);
            }
            model.ActiveCase = null;
        }
    }
}
