/*
 * Generic form of the file system sort key. The creator pairs each cell value with its node type,
 * and the value puts nodes of type FolderNodeType before all other types, comparing values only
 * within one type. Null data becomes an empty string, so Value, ToString and GetHashCode never see
 * null.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.FS;

namespace P2CModel.Nodes.Storage
{
    public class GenSortingValueCreator<FolderNodeType> : ISortingValueCreator where FolderNodeType :StorageFolderNode
    {
        private Type nodeType = null;
        public GenSortingValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        #region ISortingValueCreator Members

        public IComparable CreateSortingValue(object data)
        {
            return new GenSortingValue<FolderNodeType>(nodeType, data);
        }

        #endregion
    }

    public class GenSortingValue<FolderNodeType> : IComparable, IValueKeeper where FolderNodeType : StorageFolderNode
    {
        private Type nodeType = null;
        private object value = null;

        internal GenSortingValue(Type nodeType, object value)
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
        /// Throws ArgumentException when obj is not a GenSortingValue with the same FolderNodeType
        /// argument. With the same node type, values of the same runtime type use their own
        /// CompareTo; two longs 5 and 12, for example, give a negative result. Mixed types compare
        /// their string forms.
        /// </summary>
        public int CompareTo(object obj)
        {
            var sdValue = obj as GenSortingValue<FolderNodeType>;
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
                // Node types are compared by exact Type, so a subclass of FolderNodeType is not
                // treated as a folder here. Folders get -1 against other types and other types get
                // 1 against folders, while two different non-folder types tie at 0.
                if (nodeType == typeof(FolderNodeType))
                    if (sdValue.NodeType == typeof(FolderNodeType))
                        return 0;
                    else
                        return -1;
                if (sdValue.NodeType == typeof(FolderNodeType))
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


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var sdValue = obj as GenSortingValue<FolderNodeType>;
            if (sdValue == null)
                throw new ArgumentException();

            // Dates are equal by calendar day only, so two timestamps from one day with different
            // hours match. DateTimeCaster values are unwrapped and compared the same way.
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
