/*
 * Holds a fixed list of plugin identifiers and answers whether a given identifier is in it, using
 * exact, case-sensitive string comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace P2CModel.Utils
{
    public static class SkipPluginsList
    {
        private static string[] SkipListPlugins_ = 
        {
            "aol_import",
            "edb_import",
            "edb_2013_import",
            "gw_import",
            "nsf_import",
            "nsf_import_new",
            "pst_import",
            "eml_plugin",
            "emx_plugin",
            "maildir_plugin",
            "windows_mail_plugin",
            "eudora_plugin"
        };

        private static List<string> SkipListPlugins = new List<string>(SkipListPlugins_);

        /// <summary>
        /// A null or unknown id returns false, and "PST_import" does not match "pst_import".
        /// </summary>
        public static bool IsSkipablePlugin(string pluginId)
        {
            return SkipListPlugins.Contains(pluginId);
        }
    }
}
