/*
 * Reports the version of the assembly that declares P2CVersionInfo, found through the type of a
 * private static instance.
 */
using System;

namespace P2CGui {
    public class P2CVersionInfo{
        public static string Version
        {
            get
            {
                return versionInfo.GetType().Assembly.GetName().Version.ToString();
            }
        }

        private static P2CVersionInfo versionInfo = new P2CVersionInfo();
    }
}
