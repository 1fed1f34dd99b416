using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using CommanderControlLib.Controls;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using UtilsLib.Generic;
using ViewersLib.Controls;
using ViewerType = ViewersLib.Generic.ViewerType;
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
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(evidence, null, MountSourceType.FolderStandAlone, connection.IpAddress, connection.Port, null, mountPoint);
            mountPoint.Value.Read();
            INode folder = mountPoint.Value.Nodes[0];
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
