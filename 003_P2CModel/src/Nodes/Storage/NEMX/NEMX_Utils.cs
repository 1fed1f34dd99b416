/*
 * Holds localized labels for message priority, importance and sensitivity, loaded once from the
 * main model's resource manager when the class is first used. It maps the integer codes found in
 * messages to those labels, and each mapping returns string.Empty for a code it does not list.
 */
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Resources;
using P2CModel.Nodes.Storage.NEMX.Task;

namespace P2CModel.Nodes.Storage.NEMX
{
    internal static class NEMX_Utils
    {
        /// <summary>
        /// Must stay declared above the label fields. Static initializers run in textual order, so
        /// label fields placed before it would call GetHeader through a null reference.
        /// </summary>
        private static ResourceManager resourceManager = P2CModel.Model.Model.MainModel.ResourceManager;

        public static readonly string strPriorityHigh = resourceManager.GetHeader("Properties.NEMX.priority.High");
        public static readonly string strPriorityNormal = resourceManager.GetHeader("Properties.NEMX.priority.Normal");
        public static readonly string strPriorityLow = resourceManager.GetHeader("Properties.NEMX.priority.Low");

        public static readonly string strImportanceHigh = resourceManager.GetHeader("Properties.NEMX.importance.High");
        public static readonly string strImportanceNormal = resourceManager.GetHeader("Properties.NEMX.importance.Normal");
        public static readonly string strImportanceLow = resourceManager.GetHeader("Properties.NEMX.importance.Low");
        
        public static readonly string strSensitivityPersonal = resourceManager.GetHeader("Properties.NEMX.sensitivity.Personal");
        public static readonly string strSensitivityPrivate = resourceManager.GetHeader("Properties.NEMX.sensitivity.Private");
        public static readonly string strSensitivityConfidential = resourceManager.GetHeader("Properties.NEMX.sensitivity.Confidential");
        public static readonly string strSensitivityNormal = resourceManager.GetHeader("Properties.NEMX.sensitivity.Normal");
        public static readonly string strSensitivitySecret = resourceManager.GetHeader("Properties.NEMX.sensitivity.Secret");
        public static readonly string strSensitivityTopSecret = resourceManager.GetHeader("Properties.NEMX.sensitivity.TopSecret");
        public static readonly string strSensitivityForYourEyesOnly = resourceManager.GetHeader("Properties.NEMX.sensitivity.ForYourEyesOnly");

        /// <summary>
        /// Codes 0 to 6 map to seven sensitivity labels, with 0 meaning normal. Any other code,
        /// negative ones included, gives an empty string.
        /// </summary>
        public static string GetMessageSensitivityString(int sensitivity)
        {
            switch (sensitivity)
            {
                case 0: return strSensitivityNormal;
                case 1: return strSensitivityPersonal;
                case 2: return strSensitivityPrivate;
                case 3: return strSensitivityConfidential;
                case 4: return strSensitivitySecret;
                case 5: return strSensitivityTopSecret;
                case 6: return strSensitivityForYourEyesOnly;
            }
            return string.Empty;
        }

        /// <summary>
        /// Priority is signed around zero: -1 is low, 0 normal and 1 high, so a code of 2 yields an
        /// empty string.
        /// </summary>
        public static string GetMessagePriorityString(int priority)
        {
            switch (priority)
            {
                case 0: return strPriorityNormal;
                case 1: return strPriorityHigh;
                case -1: return strPriorityLow;
            }
            return string.Empty;
        }

        /// <summary>
        /// Importance uses a different scale from priority, starting at zero for low. The same code
        /// 0 therefore means low here but normal in GetMessagePriorityString.
        /// </summary>
        public static string GetMessageImportanceString(int importance)
        {
            switch (importance)
            {
                case 0: return strImportanceLow;
                case 1: return strImportanceNormal;
                case 2: return strImportanceHigh;
            }
            return string.Empty;
        }
    }
}
