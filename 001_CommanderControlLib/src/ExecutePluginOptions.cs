/*
 * Serializable option holders whose public field initializers set the defaults each new instance
 * starts with.
 */
using System;

namespace CommanderControlLib
{
    [Serializable]
    public class NEMXSettings
    {
        /// <summary>
        /// Most flags start false; ShowCorruptedWarning and the last two flags start true.
        /// </summary>
        public Boolean RawMode = false;
        public Boolean EDBSkipPages = false;
        public Boolean EDBCheckLogicalStructure = false;
        public Boolean EDBIgnoreSignature = false;
        public Boolean EDBMessLimit = false;
        public Decimal EDBMessLimitValue = 1000000;

        public Boolean NSFRemoveDBQuotaLimit = false;
        public Boolean NSFCreateMisView = false;
        public Boolean NSFUseLotus = false;
        public String NSFUserName = "";

        public Boolean GroupWiseMap = false;

        public Boolean ShowCorruptedWarning = true;

        public Boolean PSTScanDeletedMessages = false;

        public Boolean GroupWisePopulateBothSendAndRecieved = true;
        public Boolean GroupWiseCreateHtmlBody = true;

    }

    [Serializable]
    public class CommonSettings
    {
        /// <summary>
        /// Separate from NEMXSettings.ShowCorruptedWarning; the two fields do not share a value.
        /// </summary>
        public Boolean ShowCorruptedWarning = true;
        public Boolean ShowNoAdminPrivilegesWarning = true;
    }

}
