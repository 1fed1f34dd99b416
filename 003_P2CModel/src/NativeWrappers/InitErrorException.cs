/*
 * Native error exception carrying a fixed localized message looked up by its resource key.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class InitErrorException : BaseNativeException
    {
        public InitErrorException(IntPtr self)
            : base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.InitErrorException"))
        {
        }
    }
}
