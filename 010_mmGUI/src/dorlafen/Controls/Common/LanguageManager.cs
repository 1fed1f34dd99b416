using System.Resources;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Texts of messages and captions by key, from LanguageManager.resx; an unknown key is shown
    /// as itself.
    /// </summary>
    public class LanguageManager
    {
        private static readonly ResourceManager resources = new ResourceManager(typeof(LanguageManager));

        public string GetMessage(string key)
        {
            return resources.GetString(key) ?? key;
        }

        public string GetHeader(string key)
        {
            return resources.GetString(key) ?? key;
        }
    }
}
