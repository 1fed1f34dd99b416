using System.IO;
using System.Linq;
using System.Windows.Forms;
using P2CModel.Model;
using P2CModel.NodesLogic;
using RennoVia.Controls;
using TarpanViewManager;
using Security.Tests.P2CModel;
using Security.Tests.RennoVia;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    [Collection("Windows Forms")]
    public class ViewerSearchTests
    {
        /// <summary>The view steps to its next highlighted match: its first and last byte.</summary>
        static long[] NextMatch(StreamTextView view)
        {
            Assert.True(view.SearchNext().Found);
            return new[] { view.FirstSelectedByte, view.LastSelectedByte };
        }

        [Fact]
        public void SearchInTheTextAndHexViewersHighlightsTheMatchesInTheViewedFile()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "This letter holds the secret plan.");
            INode folder = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            folder.Read();
            INode letter = folder.Nodes.Cast<INode>().Single(n => n.Name == "letter.txt");
            using (var form = new Form { Width = 800, Height = 400 })
            using (var textView = new StreamTextViewEx { Dock = DockStyle.Top })
            using (var hexView = new StreamHexViewEx { Dock = DockStyle.Fill })
            {
                form.Controls.Add(hexView);
                form.Controls.Add(textView);
                form.Show();
                var viewManager = new ViewManager(textView, hexView);
                viewManager.View(textView, letter, null, -1, 0);
                Application.DoEvents();

                HexViewTests.Answer<TextSearchDialog>("secret");
                textView.ShowSearchDialog();
                Assert.Equal(new long[] { 22, 27 }, NextMatch(textView));
                HexViewTests.Answer<HexSearchDialog>("73 65 63 72 65 74 __");
                hexView.ShowSearchDialog();
                Assert.Equal(new long[] { 22, 27 }, NextMatch(hexView));
                HexViewTests.Answer<TextSearchDialog>("treasure");
                textView.ShowSearchDialog();
                Assert.False(textView.SearchNext().Found);

                viewManager.Clear(textView);
                viewManager.Clear(hexView);
            }
            model.ActiveCase = null;
        }
    }
}
