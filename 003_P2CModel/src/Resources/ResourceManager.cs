/*
 * Resolves localized message and header strings from embedded resource tables, falling back from
 * the chosen language to the English tables and finally to the key itself. The constructor builds
 * all four lookup tables, reads the locale and encoding lists from embedded text files, and may
 * put a code-page encoding at the front of the default encoding list. After that, the lookup
 * methods only read this state. The class also opens embedded report streams and returns fixed
 * download addresses and file paths as properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using dorlafen.Interfaces.Gui;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace P2CModel.Resources
{
    public class ResourceManager : IResourceManager
    {
        const string root = "P2CModel.Resources.";
        const string nistUrl = @"http://www.vendor.example\downloads\foch.exe";
        const string tallevioUrl = @"https://register.vendor.example/";
        const string nistPath = @"NIST(FOCH)\NIST.nst";
        const string tallevioPath = @"TalleVio Gargoyle Database\TalleVio.wts";

        /// <summary>
        /// Tables for the selected language. The native pair below is always English, so when the
        /// selected language is EN both pairs load the same base names.
        /// </summary>
        System.Resources.ResourceManager currentMessageResources;
        System.Resources.ResourceManager currentHeaderResources;
        System.Resources.ResourceManager nativeMessageResources;
        System.Resources.ResourceManager nativeHeaderResources;
        Language curLang;
        string currentEncName;
        Assembly assembly;

        public ResourceManager()
            : this(Language.EN)
        { }

        List<string> encodings = new List<string>();
        List<string> locales = new List<string>();

        /// <summary>
        /// Encodings offered by default; the constructor may insert the local code-page name at
        /// index 0.
        /// </summary>
        List<string> defaultEncodings = new List<string>(new string[] { "ASCII", "UTF-16", "UTF-32" });

        public ResourceManager(Language language)
        {
            curLang = language;
            assembly = Assembly.GetExecutingAssembly();
            string MessagePrefix = "MessageResources_";
            string HeaderPrefix = "HeaderResources_";

            // Base names are root plus prefix plus the enum name, e.g. Language.EN yields
            // P2CModel.Resources.MessageResources_EN.
            nativeMessageResources = new System.Resources.ResourceManager(root + MessagePrefix + Language.EN.ToString(), assembly);
            nativeHeaderResources = new System.Resources.ResourceManager(root + HeaderPrefix + Language.EN.ToString(), assembly);

            currentMessageResources = new System.Resources.ResourceManager(root + MessagePrefix + curLang.ToString(), assembly);
            currentHeaderResources = new System.Resources.ResourceManager(root + HeaderPrefix + curLang.ToString(), assembly);

            // A missing embedded file gives a null stream, which makes the StreamReader in
            // LoadResourcesFromStream throw, so construction fails.
            using (Stream localesStream = assembly.GetManifestResourceStream("P2CModel.Resources.Locales.txt"))
                locales = LoadResourcesFromStream(localesStream);

            using (Stream encodingsStream = assembly.GetManifestResourceStream("P2CModel.Resources.Encodings.txt"))
                encodings = LoadResourcesFromStream(encodingsStream);

            // Only a machine whose ANSI code page is not 1252 gets an extra default encoding. For
            // example, code page 1251 builds "CP1251", and if any line of Encodings.txt starts
            // with that text, "CP1251" is stored and becomes the first default encoding. The
            // stored name is the built string, not the matching list line.
            if (CultureInfo.CurrentCulture.TextInfo.ANSICodePage != 1252)
            {
                string encName = "CP" + CultureInfo.CurrentCulture.TextInfo.ANSICodePage;

                foreach (string enc in encodings)
                {
                    if (enc.StartsWith(encName))
                    {
                        currentEncName = encName;
                        break;
                    }
                }

                if (currentEncName != null)
                    defaultEncodings.Insert(0, currentEncName);
            }
        }

        #region IResourceManager Members

        /// <summary>
        /// Get string from MessageResources depending on current language.
        /// </summary>
        /// <param name="name">Name of resource.</param>
        public string GetMessage(string name)
        {
            // Lookup order is the selected language, then English, then the key itself, so
            // GetMessage("SaveFailed") with no entry anywhere returns "SaveFailed" rather than
            // null. Exceptions from the lookup also return the key.
            try
            {
                string value = currentMessageResources.GetString(name);
                if (value == null)
                    value = nativeMessageResources.GetString(name);
                if (value == null) return name;
                return value;
            }
            catch
            {
                return name;
            }
        }

        /// <summary>
        /// Get string from HeaderResources depending on current language.
        /// </summary>
        /// <param name="name">Name of resource.</param>
        public string GetHeader(string name)
        {
            // Same fallback chain as GetMessage, over the header tables.
            try
            {
                string value = currentHeaderResources.GetString(name);
                if (value == null)
                    value = nativeHeaderResources.GetString(name);
                if (value == null) return name;
                return value;
            }
            catch
            {
                return name;
            }
        }

        /// <summary>
        /// Get string from MessageResources depending on current language.
        /// </summary>
        /// <param name="name">Name of resource.</param>
        public string GetMessageExt(string name)
        {
            // Looks up "EMX_" plus the name. Because GetMessage returns the key it was given when
            // nothing is found, a missing "Foo" yields "EMX_Foo", not "Foo".
            try { return GetMessage("EMX_" + name); }
            catch { return name; }
        }

        /// <summary>
        /// Get string from HeaderResources depending on current language.
        /// </summary>
        /// <param name="name">Name of resource.</param>
        public string GetHeaderExt(string name)
        {
            // Same prefixing as GetMessageExt; a missing entry yields the prefixed key.
            try { return GetHeader("EMX_" + name); }
            catch { return name; }
        }

        /// <summary>
        /// Get all headers that contain specified prefix.
        /// </summary>
        /// <param name="prefics">Resources key that starts with this string.</param>
        public Dictionary<string, string> GetAllHeaders(string prefics)
        {
            // Enumerates the selected-language header set for CultureInfo.CurrentCulture, trying
            // parent cultures when that culture has none. Unlike GetHeader, English entries are
            // not merged in.
            IDictionaryEnumerator en = currentHeaderResources.GetResourceSet(CultureInfo.CurrentCulture, true, true).GetEnumerator();
            Dictionary<string, string> res = new Dictionary<string, string>();
            while ( en.MoveNext() )
            {
                string key = en.Key as string;
                // Matching keys lose the prefix, e.g. prefix "COL_" turns "COL_Name" into "Name".
                // Resource keys are unique, so stripping one shared prefix keeps them unique for
                // Add. Non-string values are stored as null.
                if ( key != null && key.StartsWith(prefics) )
                    res.Add(key.Substring(prefics.Length), en.Value as string);
            }
            return res;
        }

        /// <summary>
        /// Returns every line of the stream except those starting with "#", so blank lines are kept
        /// as empty entries. Disposing the reader also closes the stream.
        /// </summary>
        private List<string> LoadResourcesFromStream(Stream stream)
        {
            List<string> list = new List<string>();

            using (StreamReader sr = new StreamReader(stream))
            {
                string str = null;
                while ((str = sr.ReadLine()) != null)
                {
                    if (!str.StartsWith("#"))
                        list.Add(str);
                }
            }
            return list;
        }

        /// <summary>
        /// Get all locales.
        /// </summary>
        public IEnumerable<string> GetLocales()
        {
            return locales;
        }

        /// <summary>
        /// Get all encodings.
        /// </summary>
        public IEnumerable<string> GetEncodings()
        {
            return encodings;
        }

        public string[] GetDefaultLocales()
        {
            // Fixed single entry, independent of the loaded locale list.
            return new string[] { "en(English)" };
        }

        public string[] GetDefaultEncodings()
        {
            // Returns a new array, so callers cannot change the stored list through it.
            return defaultEncodings.ToArray();
        }

        public System.IO.Stream GetReportStream(string name)
        {
            // Returns null when no embedded resource has that name; the caller owns and must
            // dispose a returned stream.
            return assembly.GetManifestResourceStream("P2CModel.Reports.XSLT." + name);
        }

        public System.IO.Stream GetReportTemplateStream(string name)
        {
            // The name gets ".txt" appended, e.g. "Summary" opens
            // P2CModel.Reports.Templates.Summary.txt; returns null if absent.
            return assembly.GetManifestResourceStream("P2CModel.Reports.Templates." + name + ".txt");
        }


        #endregion

        public string CurrentEncName
        {
            // Null unless the constructor matched the local code page in the encoding list.
            get { return currentEncName; }
        }

        /// <summary>
        /// Reading reports only the selected-language message table. Setting changes all four
        /// tables, so fallback lookups match keys the same way.
        /// </summary>
        public bool IgnoreCase
        {
            get { return currentMessageResources.IgnoreCase; }
            set
            {
                currentMessageResources.IgnoreCase = value;
                nativeMessageResources.IgnoreCase = value;
                currentHeaderResources.IgnoreCase = value;
                nativeHeaderResources.IgnoreCase = value;
            }
        }

        public Language CurrentLanguage
        {
            get { return curLang; }
        }

        public Assembly Assembly
        {
            get { return assembly; }
        }

        public string NistUrl
        {
            get { return nistUrl; }
        }

        public string TallevioUrl
        {
            get { return tallevioUrl; }
        }

        public string NistPath
        {
            get   { return nistPath; }
        }

        public string TallevioPath
        {
            get { return tallevioPath; }
        }

    }
}
