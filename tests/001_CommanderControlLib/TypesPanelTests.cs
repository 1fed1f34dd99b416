using System.Diagnostics;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using P2CModel.Model;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class TypesPanelTests
    {
        [Fact]
        public void TheTypesPanelOfACaseJustOpenedListsTheCategoriesWhenItsRootExpands()
        {
            Case activeCase = StartedModel.NewActiveCase();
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
            StartedModel.Get().ActiveCase = null;
        }
    }
}
