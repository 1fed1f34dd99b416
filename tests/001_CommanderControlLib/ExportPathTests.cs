using System;
using CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic;
using P2CModel.Tasks.Helpers;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ExportPathTests
    {
        [Fact]
        public void SingleFileFormatsNeedTheirExtensionUnlessSplitAndFolderFormatsNeedAFolder()
        {
            Assert.True(PathCheckerFactory.Get(ExportOutputFormat.Pst).PathCorrect("/out/mail.pst", false));
            Assert.False(PathCheckerFactory.Get(ExportOutputFormat.Pst).PathCorrect("/out/mail.pmx", false));
            Assert.True(PathCheckerFactory.Get(ExportOutputFormat.Pmx).PathCorrect("/out/", true));
            Assert.False(PathCheckerFactory.Get(ExportOutputFormat.Pmx).PathCorrect("/out/mail.pmx", true));
            Assert.True(PathCheckerFactory.Get(ExportOutputFormat.Eml).PathCorrect("c:\\out\\", false));
            Assert.False(PathCheckerFactory.Get(ExportOutputFormat.Msg).PathCorrect("/out/mail.msg", false));
            Assert.True(PathCheckerFactory.Get(ExportOutputFormat.AttachOnly).PathCorrect("/out/", true));

            Assert.True(PathCheckerFactory.IsSingleFileFormat(ExportOutputFormat.Pst));
            Assert.Equal(".pmx", PathCheckerFactory.GetExtension(ExportOutputFormat.Pmx));
            Assert.Throws<InvalidOperationException>(() => PathCheckerFactory.GetExtension(ExportOutputFormat.Mbox));
        }
    }
}
