/*
 * Collects the string keys used for HFS properties, node types and volume data, and provides the
 * sort key that HFS grid rows compare by. HFSSortingValueCreator stamps each value with one node
 * type and wraps it in an HFSSortingValue. A comparison first checks node types: values of the
 * same node type compare through their own IComparable when both share a runtime type, and by
 * ToString otherwise. Across node types, folders sort ahead of everything else. Equality treats
 * DateTime and DateTimeCaster values as equal when they fall on the same day, and GetHashCode
 * hashes only that day.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.HFS
{
	public class Names
	{
		public const string hfs_general_file_name             = "general_file_name";
		public const string hfs_general_file_class            = "general_file_class";
		public const string hfs_general_file_size             = "general_file_size";
		public const string hfs_general_phisical_size         = "general_phisical_size";
		public const string hfs_general_start_cluster         = "general_start_cluster";
		/// <summary>
		/// The create, access and modification date constants hold creation_time, last_access_time
		/// and last_modification_time, the same keys HFSPlusFileNode maps to the general category.
		/// </summary>
		public const string hfs_general_create_date           = "creation_time";
		public const string hfs_general_access_date           = "last_access_time";
		public const string hfs_general_modification_date    = "last_modification_time";
		public const string hfs_BSD_security                  = "BSD_security";
		public const string hfs_BSD_UID                       = "BSD_UID";
		public const string hfs_BSD_GID                       = "BSD_GID";
        public const string hfs_file_id                       = "file_id";
		public const string hfs_type_name                     = "hfs_type";
		public const string hfs_name                          = "HFS";
		public const string hfs_root_name                     = "HFS/Root";
		public const string hfs_folder_name                   = "HFS/Folder";
		public const string hfs_file_name                     = "HFS/File";


		public const string hfs_block_size_name				= "hfs_block_size"; 

		public const string hfs_folder_free_spaces			= "HFS/Folder/FreeSpaces";
		public const string hfs_free_space_content			= "HFS/FreeSpace/Content";
		public const string hfs_free_space_item				= "HFS/FreeSpace";
		public const string block_name						= "block";
		public const string sector_name						= "sector";

        // HFS general properties

        public const string hfs_version_name = "hfs_version";
        public const string hfs_block_count_name = "hfs_block_count";
        public const string hfs_free_block_count_name = "hfs_free_block_count";
        public const string hfs_volume_creation_date_name = "hfs_volume_creation_date";
        public const string hfs_volume_modification_date_name = "hfs_volume_modification_date";
        public const string hfs_volume_check_date_name = "hfs_volume_check_date";
        public const string hfs_file_count_name = "hfs_file_count";
        public const string hfs_folder_count_name = "hfs_folder_count";
        public const string hfs_last_mounted_version_name = "hfs_last_mounted_version";
    }

    public class HFSSortingValueCreator : ISortingValueCreator
    {
        /// <summary>
        /// Stamped on every value this creator makes.
        /// </summary>
        Type nodeType;

        public HFSSortingValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        #region ISortingValueCreator Members

        public IComparable CreateSortingValue(Object data)
        {
            return new HFSSortingValue(nodeType, data);
        }

        #endregion
    }

    public class HFSSortingValue : IComparable, IValueKeeper
    {
        Type nodeType;
        object value;

        #region IComparable Members

        internal HFSSortingValue(Type nodeType, object value)
        {
            this.nodeType = nodeType;
            this.value = value;

            // A null value becomes an empty string, so ToString, Equals and GetHashCode always
            // have an object to call.
            if (this.value == null)
                this.value = "";
        }

        public int CompareTo(Object obj)
        {
            HFSSortingValue dobj = obj as HFSSortingValue;

            // Comparing against anything other than an HFSSortingValue, including null, throws
            // ArgumentException.
            if (dobj == null)
                throw new ArgumentException();

            if (this.nodeType == dobj.NodeType)
            {
                if (value == null || dobj.value == null)
                    throw new ArgumentException();

                // The typed comparison runs only when both values share a runtime type, so two
                // Int64 sizes compare numerically. An Int64 of 5 against the empty string left by
                // a null falls back to text: "5" against "" gives a positive result.
                if (value is IComparable && value.GetType() == dobj.value.GetType())
                {
                    IComparable compVal = (IComparable)value;
                    return compVal.CompareTo(dobj.value);
                }

                // String.CompareTo is culture-sensitive and compares text, so "10" sorts before
                // "9".
                return value.ToString().CompareTo(dobj.value.ToString());

            }else
            {
                // Across node types only the folder test matters. Folder against non-folder gives
                // -1, non-folder against folder gives 1, and two different non-folder types tie at
                // 0, so folders come first in ascending order.
                if (this.nodeType == typeof(HFSPlusFolderNode))
                {
                    if (dobj.NodeType == typeof(HFSPlusFolderNode))
                        return 0;
                    else
                        return -1;
                }

                if (dobj.NodeType == typeof(HFSPlusFolderNode))
                    return 1;
                else
                    return 0;
            }
        }

        public override bool Equals( Object obj )
        {
            if (obj == null)
                return false;

            HFSSortingValue dobj = obj as HFSSortingValue;

            // A non-null object of another type throws instead of returning false.
            if (dobj == null)
                throw new ArgumentException();

            // Dates compare by day only, so 10:00 and 18:30 on the same day count as equal.
            if (value is DateTime && dobj.value is DateTime)
            {
                DateTime val1 = (DateTime)this.value;
                DateTime val2 = (DateTime)dobj.value;

                return val1.Date.Equals(val2.Date);

            }else if (value is DateTimeCaster && dobj.value is DateTimeCaster) 
            {
                DateTime val1 = ((DateTimeCaster)this.value).Value;
                DateTime val2 = ((DateTimeCaster)dobj.value).Value;

                return val1.Date.Equals(val2.Date);

            }else
            {
                // Other values use their own Equals, so an Int64 and an Int32 holding the same
                // number are not equal.
                return value.Equals(dobj.value);
            }
        }

        public override int GetHashCode()
        {
            // Hashing only the date keeps hashes consistent with the day-only equality in Equals.
            if (value is DateTime)
                return ((DateTime)value).Date.GetHashCode();

            if (value is DateTimeCaster)
                return ((DateTimeCaster)value).Value.Date.GetHashCode();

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
