using System;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Marks a field of a list item as a column: header text, width, the IComparer type that sorts
    /// it, and an optional IOnModifyCellStyle type that styles its cells.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        public readonly string Name;
        public readonly int Width;
        public readonly Type SortingType;
        public readonly Type ModifyCellStyleType;

        public ColumnAttribute(string name, int width) : this(name, width, typeof(StringSorting), null) { }

        public ColumnAttribute(string name, int width, Type sortingType) : this(name, width, sortingType, null) { }

        public ColumnAttribute(string name, int width, Type sortingType, Type modifyCellStyleType)
        {
            Name = name;
            Width = width;
            SortingType = sortingType;
            ModifyCellStyleType = modifyCellStyleType;
        }
    }
}
