/*
 * Translates a few raw NSF property values into display values and assigns one localized category
 * to a set of property names. CreatePropertySpecVal switches on the property name, then on the
 * value read as a string. A value that is not a string, a code not listed, or any other property
 * name yields null.
 */
using System.Collections.Generic;
using P2CModel.Model;
using System.Reflection;

namespace P2CModel.Nodes.Storage.NEMX.PropertyEx.NSF
{
    internal class NSFPropertyExtender : IPropertyExtender
    {
        /// <summary>
        /// Read once when the class is first used, so the main model's resource manager must
        /// already exist by then.
        /// </summary>
        private static string strCategoryName = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Properties.NEMX.nsf.Category");

        public object CreatePropertySpecVal(string propertyName, string category, object val)
        {
            switch (propertyName)
            {
                case "nsf.delivery_report":
                    switch (val as string)
                    {
                        case "A":
                            return "None";
                        case "B":
                            return "Only on Failure";
                        case "C":
                            return "Confirm Delivery";
                        case "D":
                            return "Trace Entire Path";
                    }
                    return null;
                case "nsf.importance":
                    switch (val as string)
                    {
                        case "1":
                            return "High";
                        case "2":
                            return "Normal";
                        case "3":
                            return "Low";
                    }
                    return null;
                // This property yields a boolean rather than text: "1" gives true and "0" gives
                // false.
                case "nsf.note_has_native_mime":
                    switch (val as string)
                    {
                        case "1":
                            return true;
                        case "0":
                            return false;
                    }
                    return null;
                // Maps the listed numeric codes, compared as strings, to language names; any other
                // code gives null.
                case "nsf.mime_mail_header_charset":
                    switch (val as string)
                    {
                        case "214761473":
                            return "Japanese";
                        case "2031619":
                            return "English";
                        case "2097154":
                            return "Spanish";
                        case "1572865":
                            return "Korean";
                    }
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Adds the value of every public static string field of Names as a key mapped to the NSF
        /// category. Dictionary.Add throws ArgumentException on a key already present, so a map
        /// that already holds one of these names, or a second call with the same map, fails.
        /// </summary>
        public void FillCategoriesMap(Dictionary<string, string> categoriesMap)
        {
            foreach (var fieldInfo in typeof(Names).GetFields())
            {
                if (fieldInfo.IsStatic)
                {
                    var val = fieldInfo.GetValue(null);
                    if (val != null && val is string)
                    {
                        categoriesMap.Add(val as string, strCategoryName);
                    }
                }
            }
        }
    }
}
