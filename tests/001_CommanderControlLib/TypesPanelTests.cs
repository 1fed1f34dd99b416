using System;
using System.Diagnostics;
using System.Threading;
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

        [Fact]
        public void ReadingTheTypesAgainUnderTheModelsLockNeedsNoUiThreadWhileTheTypesPanelShows()
        {
            Case activeCase = StartedModel.NewActiveCase();
            using (var panel = new TypesTreeViewControl())
            {
                panel.CreateControl();
                panel.ActiveCaseChanged(activeCase);
                for (Stopwatch watch = Stopwatch.StartNew(); !activeCase.TypesRootNode.NodesReaded && watch.ElapsedMilliseconds < 10000;)
                    Application.DoEvents();
                panel.TreeView.Nodes[0].Expand();
                // A hash database change reads the types again on a pool thread under the model's lock, while the UI
                // thread waits for that lock (deleting a task): it gets no message through in the meantime.
                var reader = new Thread(() => StartedModel.Get().ActiveCaseInterlockedAccess(c => c.TypesRootNode.ReRead()));
                reader.Start();
                bool ended = reader.Join(TimeSpan.FromSeconds(10));
                while (!reader.Join(10))
                    Application.DoEvents();
                Assert.True(ended);
            }
            StartedModel.Get().ActiveCase = null;
        }
    }
}
