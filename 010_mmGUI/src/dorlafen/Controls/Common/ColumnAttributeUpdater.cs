using System.Collections.Generic;
using System.Reflection;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Gathers the items for a list fill; Columns gives the fields of T marked with ColumnAttribute,
    /// in declaration order.
    /// </summary>
    public class ColumnAttributeUpdater<T>
    {
        public static readonly List<KeyValuePair<FieldInfo, ColumnAttribute>> Columns = FindColumns();

        public readonly List<T> Items = new List<T>();

        public void Add(T item)
        {
            Items.Add(item);
        }

        private static List<KeyValuePair<FieldInfo, ColumnAttribute>> FindColumns()
        {
            var res = new List<KeyValuePair<FieldInfo, ColumnAttribute>>();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var attr = (ColumnAttribute)System.Attribute.GetCustomAttribute(field, typeof(ColumnAttribute));
                if (attr != null)
                    res.Add(new KeyValuePair<FieldInfo, ColumnAttribute>(field, attr));
            }
            res.Sort((a, b) => a.Key.MetadataToken.CompareTo(b.Key.MetadataToken));
            return res;
        }
    }
}
