/***
 
		Streams names
 
***/

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// Stream name keys shared with the native engine; the strings must match its names exactly.
	/// </summary>
	public class NativeStreamNames
	{
		// GuiNode - node visible for user
		public const string GuiNode  = "p2c_gui_node";
 
        /// <summary>
        /// Case matters for every key, including the capitalized ones below.
        /// </summary>
        public const string NodeId = "p2c_id";
        public const string PluginId = "plugin_id";

		// Stream storage type
		public const string StorageType = "storage_type";

		// Icons
 
		public const string Icon = "icon";			// 16x16
		public const string IconBig = "icon_big";	// 48x48
 
		// Node detect type
		public const string DetectType = "detect_type";

		// Describe file content
		public const string BinaryFile = "binary_file";
		/// <summary>
		/// Flags and content kinds stored per node.
		/// </summary>
		public const string FileSlack = "file_slack";
		public const string SkipStream = "skip_stream";
		public const string ConvertedText = "converted_text";
		public const string TextFile  = "text_file";
		public const string FileAttributes  = "file_attributes";
        
		// Indicate deleted node
		public const string IsDeleted = "is_deleted";
		public const string IsTrash = "is_trash";
		public const string FreeSpaceFolder = "free_space_folder";
	
		// For email analysis
		public const string AttachmentsCount = "attachments_count";
		public const string IsRecovered = "is_recovered";
		public const string MessageCount = "message_count";
		
		// For parsing binary items
		public const string CreationTime = "creation_time";
		/// <summary>
		/// Timestamp stream names read when parsing binary items.
		/// </summary>
		public const string LastAccessTime = "last_access_time";
		public const string LastModificationTime = "last_modification_time";
		public const string ChangeTime = "last_change_time";

		// Describe state of enumerate in Extended tag
		public const string CanEnumerateFolders = "can_enumerate_folders";
		public const string CanEnumerateMessages = "can_enumerate_messages";

        /// <summary>
        /// Mixed-case keys kept exactly as the engine spells them.
        /// </summary>
        public const string URL = "URL";
        public const string Title = "Title";

		//Exchange mount
		public const string MountPlugin = "mount_plugin_id";

        public const string Exif = "EXIF";
	}
}
