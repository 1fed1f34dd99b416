/*
 * Registry of property extenders keyed by plugin id, filled once at type initialization with a
 * single NSF extender under "nsf_import_new". GetPropertyExtender returns null for an unregistered
 * id, and GetAllPropertyExtenders exposes the dictionary's values.
 */
using P2CModel.Nodes.Storage.NEMX.PropertyEx.NSF;
using System;
using System.Collections.Generic;

namespace P2CModel.Nodes.Storage.NEMX.PropertyEx
{
    internal static class PropertyExtenderMap
    {
        private static Dictionary<string, IPropertyExtender> propertyExtenders =
            InitPropertyExtenders();

        private static Dictionary<string, IPropertyExtender> InitPropertyExtenders()
        {
            return new Dictionary<string, IPropertyExtender>()
                       {
                           {"nsf_import_new", new NSFPropertyExtender()}
                       };
        }

        public static IEnumerable<IPropertyExtender> GetAllPropertyExtenders()
        {
            return propertyExtenders.Values;
        }

        /// <summary>
        /// The null check is needed because Dictionary.TryGetValue throws on a null key; a null id
        /// simply returns null.
        /// </summary>
        public static IPropertyExtender GetPropertyExtender(String pluginId)
        {
            IPropertyExtender result = null;
            if (pluginId != null)
            {
                propertyExtenders.TryGetValue(pluginId, out result);
            }
            return result;
        }
    }
}
