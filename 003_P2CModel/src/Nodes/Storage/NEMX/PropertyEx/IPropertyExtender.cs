/*
 * Internal contract that builds a property spec value from a name, category and value, and fills a
 * string-to-string categories map.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using UtilsLib.Generic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.NEMX.PropertyEx
{
    interface IPropertyExtender
    {
        object CreatePropertySpecVal(string propertyName, string category, object val);
        void FillCategoriesMap(Dictionary<string, string> categoriesMap);
    }
}
