/*
 * Sort key for FAT grid cells that pairs a node type with a raw value. Entries of the same node
 * type compare by value. Across types, FATFolderNode entries sort first, and any other mix of
 * types counts as equal. Equals treats two DateTime or two DateTimeCaster values as equal when
 * their calendar dates match.
 */
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.FAT
{
    public class FATSortingValue : IComparable, IValueKeeper
    {
        private Type nodeType;
        private object value;

        #region Constructors
        internal FATSortingValue(Type nodeType, object value)
        {
            this.nodeType = nodeType;
            this.value = value;
            // Null is replaced so that Value, ToString and GetHashCode never see null.
            if (this.value == null)
                this.value = "";
        }
        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            FATSortingValue fatValue = obj as FATSortingValue;
            if (fatValue == null)
                throw new ArgumentException();
            if (nodeType == fatValue.NodeType)
            {
                if (this.value == null || fatValue.value == null)
                    throw new ArgumentException();
                else
                {
                    // Native comparison is used only when both values have exactly the same
                    // runtime type. For example, int 10 against int 9 gives a positive result. Int
                    // 10 against long 9 falls through to the string comparison of "10" and "9",
                    // which orders "10" first.
                    IComparable comparable = this.value as IComparable;
                    if (comparable != null)
                    {
                        if (comparable.GetType() == fatValue.value.GetType())
                            return comparable.CompareTo(fatValue.value);
                    }
                    return this.value.ToString().CompareTo(fatValue.value.ToString());
                }
            }

            // For different node types, a folder against a non-folder returns -1, a non-folder
            // against a folder returns 1, and two distinct non-folder types return 0.
            if (nodeType == typeof(FATFolderNode))
            {
                if (fatValue.NodeType == typeof(FATFolderNode))
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (fatValue.NodeType == typeof(FATFolderNode))
                    return 1;
                else
                    return 0;
            }
        }
        #endregion

        #region Overriden Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            FATSortingValue fatValue = obj as FATSortingValue;

            if (fatValue == null)
                throw new ArgumentException();

            // Dates are compared without their time of day, so 10:00 and 18:30 on the same day are
            // equal.
            if (value is DateTime && fatValue.value is DateTime)
            {
                #region if both date
                return (((DateTime)this.value).Date).Equals(((DateTime)fatValue.value).Date);
                #endregion
            }

            if (value is DateTimeCaster && fatValue.value is DateTimeCaster)
            {
                #region if both datetimecaster
                return (((DateTimeCaster)this.value).Value.Date).Equals(((DateTimeCaster)fatValue.value).Value.Date);
                #endregion
            }

            return value.Equals(fatValue.value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }
        #endregion

        #region IValueKeeper Members

        public Type NodeType
        {
            get { return nodeType; }
        }

        public object Value
        {
            get { return value; }
        }
        #endregion
    }

}
