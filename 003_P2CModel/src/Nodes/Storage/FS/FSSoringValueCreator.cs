/*
 * Supplies grid sort keys for common file system nodes. The creator wraps each cell value together
 * with its node type, and the resulting value orders FSCommonFolderNode entries before all other
 * node types, then compares values within the same type. Null data becomes an empty string.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.FS
{
    public class FSSoringValueCreator : ISortingValueCreator
    {
        private Type nodeType = null;
        public FSSoringValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        #region ISortingValueCreator Members

        public IComparable CreateSortingValue(object data)
        {
            return new FSCOMMONSortingValue(nodeType, data);
        }

        #endregion
    }

    public class FSCOMMONSortingValue : IComparable, IValueKeeper
    {
        private Type nodeType = null;
        private object value = null;

        internal FSCOMMONSortingValue(Type nodeType, object value)
        {
            this.nodeType = nodeType;
            this.value = value;
            if (this.value == null)
            {
                this.value = "";
            }
        }

        #region IComparable Members

        /// <summary>
        /// Comparing against anything that is not an FSCOMMONSortingValue raises ArgumentException.
        /// With equal node types, values of the same runtime type compare natively, while mixed
        /// types fall back to their strings; so 10 against "9" compares "10" with "9" and sorts 10
        /// first.
        /// </summary>
        public int CompareTo(object obj)
        {
            FSCOMMONSortingValue sdValue = obj as FSCOMMONSortingValue;
            if (sdValue == null)
                throw new ArgumentException();
            if (nodeType == sdValue.NodeType)
            {
                if (this.value == null || sdValue.value == null)
                    throw new ArgumentException();
                IComparable valueIComparable = this.value as IComparable;
                if (valueIComparable != null && valueIComparable.GetType() == sdValue.value.GetType())
                {
                    return valueIComparable.CompareTo(sdValue.value);
                }
                else
                {
                    return this.value.ToString().CompareTo(sdValue.value.ToString());
                }
            }
            else
            {
                // Across node types, a folder sorts before any non-folder (-1 or 1), while two
                // different non-folder types compare as equal (0).
                if (nodeType == typeof(FSCommonFolderNode))
                    if (sdValue.NodeType == typeof(FSCommonFolderNode))
                        return 0;
                    else
                        return -1;
                if (sdValue.NodeType == typeof(FSCommonFolderNode))
                    return 1;
            }
            return 0;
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


        /// <summary>
        /// DateTime and DateTimeCaster values are equal when they fall on the same calendar day,
        /// ignoring the time of day; other values use their own Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            FSCOMMONSortingValue sdValue = obj as FSCOMMONSortingValue;
            if (sdValue == null)
                throw new ArgumentException();

            if ((value is DateTime) && (sdValue.value is DateTime))
            {
                return (((DateTime)value).Date.Equals(((DateTime)sdValue.value).Date));
            }

            if ((value is DateTimeCaster) && (sdValue.value is DateTimeCaster))
            {
                return (((DateTimeCaster)value).Value.Date.Equals(((DateTimeCaster)sdValue.value).Value.Date));
            }
            return value.Equals(sdValue.value);
        }

        /// <summary>
        /// Hashes the wrapped value, which is never null because the constructor replaces null with
        /// an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }

    }
}
