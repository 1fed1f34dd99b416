/*
 * Holds string keys for a property storage: the Name, Type and Value columns, the attribute names
 * of a property set, the node type paths for a property and an array item, and keys for skipped
 * columns, binary grid data and column properties.
 */
using System;

namespace P2CModel.Nodes.Storage.FilePropertyStorage
{
    public class Names
    {
        public const string PropertyName = "Name";
        public const string PropertyType = "Type";
        public const string PropertyValue = "Value";
        public const string PropertyId = "property_id";
        public const string Attr_PropertySetFMTID = "PropertySetFMTID";
        public const string Attr_PropertySetName = "PropertySetName";
        public const string Attr_PropertyName = "PropertyName";
        public const string Attr_PropertyVarType = "PropertyVarType";
        public const string StorageProperty = "Storage/Property";
        public const string StoragePropertyArrayItem = "Storage/PropertyArrayItem";
        public const string SkipColumnStream = "skip_columns";
        public const string GridBinary = "grid_binary";
        public const string ColumnProp = "_column_property";
    }
}
