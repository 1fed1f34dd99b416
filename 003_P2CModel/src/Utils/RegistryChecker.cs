/*
 * Reads and writes installation and hash-database settings in the Windows registry, and merges
 * hash-database lists. Registry errors are written to Trace and a fallback value is returned
 * instead of throwing. The two default-database properties share one getter and one setter, each
 * choosing its subkey by DatabaseType. A default database is stored as a single value whose name
 * is its Guid and whose data is its Path.
 */
using System;
using System.Collections.Generic;
using P2CModel.Model;
using System.Diagnostics;
using Microsoft.Win32;

namespace P2CModel.Utils
{
    public class RegistryChecker
    {
        public static string GetInstallPath()
        {
            // This stays empty when the key is missing or anything fails. That includes a missing
            // "Path" value, because GetValue then returns null and the ToString call throws into
            // the catch.
            string pth = "";
            try
            {
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Zenvador Corporation\P2C"))
                {
                    if (regKey != null)
                    {
                        pth = regKey.GetValue("Path").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return pth;
        }

        public static List<HashDatabaseInfo> GetRecommendedHashes()
        {
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Zenvador Corporation\Zenvador P2 Commander\Recommended Hash Databases"))
                {
                    if (regKey != null)
                    {
                        List<HashDatabaseInfo> infos = new List<HashDatabaseInfo>();
                        // Each non-empty string value becomes one entry, with the value data as
                        // the path and the value name as the second argument; non-string values
                        // are skipped. An existing key with no usable values gives an empty list,
                        // while a missing key or an error gives null.
                        foreach (string fieldName in regKey.GetValueNames())
                        {
                            string dbPath = regKey.GetValue(fieldName) as string;
                            if (dbPath != null && dbPath != "")
                                infos.Add(new HashDatabaseInfo(dbPath, fieldName));
                        }
                        regKey.Close();
                        return infos;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return null;
        }

        /// <summary>
        /// Selects which of the two subkeys under the recommended-databases key a default is stored
        /// in.
        /// </summary>
        private enum DatabaseType
        {
            NIST,
            Tallevio
        }

        public static HashDatabaseInfo DefaultNistDatabase
        {
            get { return GetDefaultDatabase(DatabaseType.NIST); }
            set { SetDefaultDatabase(DatabaseType.NIST, value); }
        }

        public static HashDatabaseInfo DefaultTallevioDatabase
        {
            get { return GetDefaultDatabase(DatabaseType.Tallevio); }
            set { SetDefaultDatabase(DatabaseType.Tallevio, value); }
        }

        private static HashDatabaseInfo GetDefaultDatabase(DatabaseType type)
        {
            // Starts as an entry with an empty path and guid. That entry is returned unchanged
            // when the key is missing, empty or unreadable, so callers never get null.
            HashDatabaseInfo info = new HashDatabaseInfo("", "");
            RegistryKey regKey = null;
            try
            {
                if (type == DatabaseType.NIST)
                    regKey = Registry.CurrentUser.OpenSubKey(@"Software\Zenvador Corporation\Zenvador P2 Commander\Recommended Hash Databases\NIST");
                else if (type == DatabaseType.Tallevio)
                    regKey = Registry.CurrentUser.OpenSubKey(@"Software\Zenvador Corporation\Zenvador P2 Commander\Recommended Hash Databases\Tallevio");
                if (regKey != null)
                {
                    foreach (string fieldName in regKey.GetValueNames())
                    {
                        var value = regKey.GetValue(fieldName) as string;
                        if (value != null && value != "")
                        {
                            // If the subkey holds several non-empty values, each one overwrites
                            // the previous, so the last one enumerated wins.
                            info.Path = value;
                            info.Guid = fieldName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                if (regKey != null) regKey.Close();
            }
            return info;
        }

        private static void SetDefaultDatabase(DatabaseType type, HashDatabaseInfo info)
        {
            RegistryKey regKey = null;
            try
            {
                if (type == DatabaseType.NIST)
                    regKey = Registry.CurrentUser.CreateSubKey(@"Software\Zenvador Corporation\Zenvador P2 Commander\Recommended Hash Databases\NIST");
                else if (type == DatabaseType.Tallevio)
                    regKey = Registry.CurrentUser.CreateSubKey(@"Software\Zenvador Corporation\Zenvador P2 Commander\Recommended Hash Databases\Tallevio");
                if (regKey != null)
                {
                    // All existing values are removed first so the subkey holds only the new
                    // default; a null info simply clears it.
                    foreach (string fieldName in regKey.GetValueNames())
                    {
                        regKey.DeleteValue(fieldName);
                    }
                    if (info != null) regKey.SetValue(info.Guid, info.Path);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                if (regKey != null) regKey.Close();
            }
        }

        public static string[] MergeDefaultHashesWithRecommended(string[] recommended, string[] defaultHashes)
        {
            try
            {
                // If recommended is null or empty, defaultHashes is returned as is, even when it
                // is null. If the defaults are empty, recommended is returned. Otherwise the
                // defaults come first, followed by the recommended entries that are not among
                // them, in their original order.
                if (recommended != null && recommended.Length > 0)
                {
                    if (defaultHashes != null && defaultHashes.Length > 0)
                    {
                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        foreach (string s in defaultHashes)
                        {
                            // Add throws on a repeated default entry, and the catch then returns
                            // defaultHashes unmerged.
                            dict.Add(s, null);
                        }
                        List<string> extra = new List<string>();
                        foreach (string s in recommended)
                        {
                            // Only membership in the defaults is checked, so an entry repeated in
                            // recommended is appended twice: defaults [a, b] and recommended [b,
                            // c, c] give [a, b, c, c].
                            if (!dict.ContainsKey(s))
                                extra.Add(s);
                        }
                        if (extra.Count > 0)
                        {
                            extra.InsertRange(0, defaultHashes);
                            return extra.ToArray();
                        }
                        else
                            return defaultHashes;
                    }
                    return recommended;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return defaultHashes;
        }
    }
}
