/*
 * Holds two persisted logging flags, stored as a two-character string, and on each change pushes a
 * combined bit mask to the local connection's agent. Two more bits come from environment
 * variables, read at every push. Raising LogOptionsChanged is left to callers via
 * OnLogOptionsChanged.
 */
using System;
using P2CModel.Model;
namespace CommanderControlLib
{
	public class LogOptionsImpl : ILogOptions
    {
        #region Constants

        private const string ENABLED_CUSTOMER_LOG = "1";
        private const string ENV_VAR_CUSTOM_EXTENDED_LOG = "CUSTOMER_EXTENDED_LOG";
        private const string ENV_VAR_CUSTOM_EXPORT_LOG = "CUSTOMER_EXPORT_LOG";

        #endregion // Constants

		private bool enableFullLogging;
		private bool enableExtendedLogging;
		public event LogOptionsChangedDelegate LogOptionsChanged;

        /// <summary>
        /// Null or strings shorter than two characters leave both flags false; only '1' turns a
        /// flag on, and characters after the second are ignored. The constructor does not push
        /// options.
        /// </summary>
        public LogOptionsImpl(string str)
		{
            if (str != null && str.Length >= 2)
            {
                enableFullLogging = (str[0] == '1');
                enableExtendedLogging = (str[1] == '1');
            }
		}

		/// <summary>
		/// Produces the format the constructor reads, e.g. full on and extended off gives "10".
		/// </summary>
		public string Serialize()
		{
			string str = "";
			if (enableFullLogging)
				str += '1';
			else
				str += '0';

			if (enableExtendedLogging)
				str += '1';
			else
				str += '0';

            return str;
		}

		public bool EnableFullLogging
		{
			get { return enableFullLogging; }
			set
			{
				if (enableFullLogging != value)
				{
					enableFullLogging = value;
					SetPluginsOptions();
				}
			}
		}

		public bool EnableExtendedLogging
		{
			get { return enableExtendedLogging; }
			set
			{
				if (enableExtendedLogging != value)
				{
					enableExtendedLogging = value;
					SetPluginsOptions();
				}
			}
		}

        public bool EnableCustomerExtendedLogging
        {
            get
            {
                return UseCustomerLog(ENV_VAR_CUSTOM_EXTENDED_LOG);
            }
        }

        public bool EnableCustomerExportLogging
        {
            get
            {
                return UseCustomerLog(ENV_VAR_CUSTOM_EXPORT_LOG);
            }
        }

        private bool UseCustomerLog(string envVarName)
        {
            string value = Environment.GetEnvironmentVariable(envVarName);
            // Only the exact value "1" enables the log; "true" or " 1" do not.
            if (!String.IsNullOrEmpty(value) && value == ENABLED_CUSTOMER_LOG)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Bits are 1 full, 2 extended, 4 customer extended, 8 customer export, so full logging
		/// plus CUSTOMER_EXPORT_LOG=1 gives 9. With no connection manager the mask is built but not
		/// sent.
		/// </summary>
		private void SetPluginsOptions()
		{
			int optionValue = 0;

			if (enableFullLogging)
				optionValue |= 1;

			if (enableExtendedLogging)
				optionValue |= 2;

            if (this.EnableCustomerExtendedLogging)
                optionValue |= 4;

            if (this.EnableCustomerExportLogging)
                optionValue |= 8;

            if (Common.Model.ConnectionManager != null)
			    Common.Model.ConnectionManager.LocalConnection.AgentInfoProcessor.SetLogOptions(optionValue);
		}

		public void OnLogOptionsChanged()
		{
			if (LogOptionsChanged != null)
				LogOptionsChanged();
		}
	}
}
