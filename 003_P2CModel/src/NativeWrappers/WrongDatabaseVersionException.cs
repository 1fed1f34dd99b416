using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Numbered error with a fixed localized message.
    /// </summary>
    public class WrongDatabaseVersionException : BaseNumberException
    {
        public WrongDatabaseVersionException(IntPtr self)
            : base(self)
        {
            errMessage = Model.Model.MainModel.ResourceManager.GetMessage("Exception.WrongDatabaseVersion");
        }

        #region Private functions and properties

        private string errMessage = string.Empty;

        /// <summary>
        /// Overrides the base Message, so code holding the base type also sees the localized message.
        /// </summary>
        public override string Message { get { return errMessage; } }
        #endregion
    }
}
