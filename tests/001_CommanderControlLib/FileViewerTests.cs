using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using CommanderControlLib.Controls;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using ViewersLib.Controls;
using ViewerType = ViewersLib.Generic.ViewerType;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class FileViewerTests
    {
        [Fact]
        public void APictureDetectedByTheEngineOpensInTheImageViewer()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            using (Bitmap bmp = new Bitmap(4, 4))
                bmp.Save(Path.Combine(evidence, "red.png"), ImageFormat.Png);
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence);
            INode folder = mountPoint.Nodes[0];
            folder.Read();
            INode file = folder.Nodes.Cast<INode>().Single(n => n.Name == "red.png");

            ((dorlafen.Interfaces.IDetectManagerProvider)folder).DetectManager.StartDetection(false);
            for (var watch = Stopwatch.StartNew(); !((IDetectingNode)file).IsDetected && watch.ElapsedMilliseconds < 10000;)
                Thread.Sleep(50);
            using (FileViewerControl viewer = new FileViewerControl())
            {
                viewer.View(file);
                Assert.Equal(ViewerType.Image, ((UniViewCtl)viewer.Controls[0]).InternalViewerType);
                viewer.ClearView();
            }
            model.ActiveCase = null;
        }
    }
}
