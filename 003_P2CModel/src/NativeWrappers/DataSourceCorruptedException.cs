/*
 * Native error exception with a fixed localized message, plus a plugin id that callers attach
 * after construction.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class DataSourceCorruptedException : BaseNativeException
	{
		public DataSourceCorruptedException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.DataSourceCorrupted"))
		{
		}

        #region Private functions and properties

		/// <summary>
		/// Stays null until a caller assigns PluginId, because the constructor never sets it.
		/// </summary>
		private string pluginId;

        public string PluginId
        {
            get
            {
                return pluginId;
            }
            set
            {
                pluginId = value;
            }
        }
        #endregion
    }
}
