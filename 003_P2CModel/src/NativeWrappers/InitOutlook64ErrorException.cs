/*
 * Native error exception whose message is the localized text under an export-task resource key.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class InitOutlook64ErrorException : BaseNativeException
    {
        public InitOutlook64ErrorException(IntPtr self)
            : base(self, Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Outlook64InitError"))
        {
        }
    }
}
