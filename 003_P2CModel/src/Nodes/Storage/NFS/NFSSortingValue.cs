/*
 * Supplies sorting values for NFS grid columns. The creator wraps each cell value with the type of
 * node it belongs to. NFSSortingValue orders values of the same node type by the values
 * themselves, and orders values of different node types so that folder nodes come first. Equality
 * treats date values as equal when they fall on the same day. Names lists the NFS property name
 * strings.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.NFS
{
    internal class Names
    {
        public const string creation_time_name = "creation_time";
        public const string last_access_time_name = "last_access_time";
        public const string last_change_time_name = "last_change_time";
        public const string last_modification_time_name = "last_modification_time";
        public const string size_name = "size";
        public const string allocated_length_name = "allocated_length";
        public const string folder_path = "folder_path";
        public const string folder_name = "folder_name";
        public const string file_path = "file_path";
        public const string short_name = "short_name";
        public const string is_disk = "is_disk";
    }

    public class NFSSortingValueCreator : ISortingValueCreator
    {
        private Type nodeType;

        public NFSSortingValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        public IComparable CreateSortingValue(object data)
        {
            return new NFSSortingValue(nodeType, data);
        }
    }

    public class NFSSortingValue : IComparable, IValueKeeper
    {
        private Type nodeType;
        private object value;

        /// <summary>
        /// A null value is replaced with an empty string, so later comparisons and ToString always
        /// have an object to work on.
        /// </summary>
        internal NFSSortingValue(Type nodeType, object value)
        {
            this.nodeType = nodeType;
            this.value = value;

            if (this.value == null)
            {
                this.value = "";
            }
        }

        /// <summary>
        /// Throws ArgumentException for anything that is not an NFSSortingValue. Values of the same
        /// runtime type compare natively, while mixed types fall back to comparing their text: 10
        /// against "9" compares "10" with "9" and sorts 10 first. Between two different node types,
        /// neither of them NFSFolderNode, the result is 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            NFSSortingValue child = obj as NFSSortingValue;
            if (child == null)
            {
                throw new ArgumentException();
            }

            if (nodeType == child.NodeType)
            {
                if (value == null || child.value == null)
                {
                    throw new ArgumentException();
                }
                IComparable comp = value as IComparable;
                if (comp != null && comp.GetType() == child.value.GetType())
                {
                    return comp.CompareTo(child.value);
                }

                return value.ToString().CompareTo(child.value.ToString());
            }

            //FolderNodes always move to the top,
            //no matter which direction has
            //been chosen sortig column
            if (nodeType == typeof(NFSFolderNode))
            {
                if (child.NodeType == typeof(NFSFolderNode))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (child.NodeType == typeof(NFSFolderNode))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Null gives false, while a non-null object of another type throws ArgumentException.
        /// DateTime values, plain or wrapped in DateTimeCaster, are equal when their dates match,
        /// so 09:00 and 17:00 on the same day count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            NFSSortingValue objUnwrapped = obj as NFSSortingValue;
            if (objUnwrapped == null)
            {
                throw new ArgumentException();
            }

            if (value is DateTime && objUnwrapped.value is DateTime)
            {
                // Date.CompareTo will return time offsets when comparing files with same dates.
                DateTime sourceDate1 = (DateTime)this.value;
                return (sourceDate1.Date).Equals(((DateTime)objUnwrapped.value).Date);
            }

            if (value is DateTimeCaster && objUnwrapped.value is DateTimeCaster)
            {
                DateTime sourceDate1 = ((DateTimeCaster)this.value).Value;
                return (sourceDate1.Date).Equals(((DateTimeCaster)objUnwrapped.value).Value.Date);
            }

            return value.Equals(objUnwrapped.value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value.ToString();
        }

        public Type NodeType
        {
            get { return nodeType; }
        }

        public object Value
        {
            get { return value; }
        }
    }
}
