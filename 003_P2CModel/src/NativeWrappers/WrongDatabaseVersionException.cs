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
        /// Declared with new-slot semantics, so code holding the base type sees the base Message
        /// instead.
        /// </summary>
        public string Message { get { return errMessage; } }
        #endregion
    }
}
