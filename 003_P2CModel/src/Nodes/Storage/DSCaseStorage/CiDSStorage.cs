/*
 * Maps numeric icon ids to icon resource names, holds string keys shared by case storage nodes,
 * and classifies storage nodes as backup or regular case storage by the suffix of their storage
 * type string. GetIconName indexes a fixed array by id, so an id's meaning is purely its position
 * in that array. DSStorage.GetType first turns a node into its storage type string and then turns
 * that string into a DSStorageType value.
 */
using System;
using System.Diagnostics;
using UtilsLib.Generic;
using P2CModel.PluginContexts;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    public class Names
    {
        public const string FolderIconName = "DSCase.";
        /// <summary>
        /// Returns the array entry at position id. An id below zero, or at or past the array
        /// length, writes a warning to the trace output and returns "unknown" instead of throwing;
        /// the warning's header comes from the main model's resource manager. For example, id 0
        /// gives "Phone" and id -1 gives "unknown".
        /// </summary>
        public static string GetIconName(int id)
        {
            if (id < 0 || id > IconNameMap.Length - 1)
            {
                Trace.WriteLine("Wrong icon type.",
                    P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Warning"));
                return "unknown";
            }
            return IconNameMap[id];
        }

        /// <summary>
        /// Position in this array is the icon id, so new entries belong only at the end, because
        /// inserting or removing one earlier shifts every later id onto a different name. Several
        /// ids share a name: ids 0 and 15 both give "Phone", and ids 10 and 41 both give "folder".
        /// The final entry carries no id comment.
        /// </summary>
        private static String[] IconNameMap = new String[]
            {
                //DSCASE_ICON_DEVICE 
                "Phone",

                //DSCASE_ICON_CONTACTS
                "Phonebook",

                //DSCASE_ICON_MESSAGES_SMS 
                "SMS",

                //DSCASE_ICON_CALLSHISTORY 
                "CallsHistory",

                //DSCASE_ICON_CALENDAR 
                "Calendar",

                //DSCASE_ICON_BINARY_DATA 
                "Binary",

                //DSCASE_ICON_IMAGE 
                "Image",

                //DSCASE_ICON_SOUND 
                "Sound",

                //DSCASE_ICON_APPLICATION 
                "Java",

                //DSCASE_ICON_PROFILE 
                "Profile",

                //DSCASE_ICON_FOLDER 
                "folder",
                
                //DSCASE_ICON_ACTIVITIES 
                "ToDo",

                //DSCASE_ICON_NETWORK_CONNECTIONS 
                "GPRS",

                //DSCASE_ICON_WAP 
                "Wap",

                //DSCASE_ICON_PROTECTED 
                "Locked",

                //DSCASE_ICON_DEVICE_SHARED 
                "Phone",
                
                //DSCASE_ICON_PDA_NOT_ACQUIRED 
                "PDANotAcquired",

                //DSCASE_ICON_PDA_ACQUIRED 
                "PDAAcquired",
                
                //DSCASE_ICON_LOGOS 
                "Logos",

                //DSCASE_ICON_DELETE_FOLDER 
                "DeleteFolder",

                //DSCASE_ICON_BINARY_DELETED 
                "BinaryDelete",

                //DSCASE_ICON_MEMOS 
                "Memos",

                //DSCASE_ICON_TEXT 
                "TextBook",

                //DSCASE_ICON_DENIED 
                "Wap",

                //DSCASE_ICON_PROFILE_SHORT 
                "Profile",

                //DSCASE_ICON_VIDEOS 
                "Video",

                //DSCASE_ICON_KML_DATA 
                "KMLdata",

                //DSCASE_ICON_MMS 
                "SMS",

                //DSCASE_ICON_MEMOS_CLEAR 
                "Memos",

                //DSCASE_ICON_CALLSHISTORY_CLEAR 
                "CallsHistory",

                //DSCASE_ICON_CONTACTS_CLEAR 
                "Phonebook",

                //DSCASE_ICON_WAP_MESSAGES 
                "Wap",

                //DSCASE_ICON_CALENDAR_CLEAR 
                "Calendar",

                //DSCASE_ICON_PROFILE_FOUND 
                "Profile",

                //DSCASE_ICON_WAP_CONTENT 
                "Wap",

                //DSCASE_ICON_SKYPE
                "SkypeFolder",
                //DSCASE_ICON_SKYPE_ACCOUNT,
                "SkypeAccount",
                //DSCASE_ICON_SKYPE_MESSAGES,
                "SkypeMessages",
                //DSCASE_ICON_SKYPE_CALLLOGS,
                "SkypeCallLogs",
                //DSCASE_ICON_SKYPE_MYFILES,
                "SkypeTransfers",
                //DSCASE_ICON_APPLICATION_LIST
                "ApplicationList",
                //"DSCASE_ICON_NATIVE_APP_FOLDER",
                "folder",
                // DSCASE_GRID_FOLDER,
                "Grid",

                // DSCASE_ICON_VOICEMAILS 
                "Voicemail",

                // DSCASE_ICON_SYMBOLIC_LINK 
                "SymbolicLink",

                "Wap"
            };

        public const string FileDescription    = "file_description";

        public const string IconStreamType     = "icon_stream_type";
        public const string GridBinary         = "grid_binary";
        public const string ColumnProp         = "_column_property";
        public const string SkipColumnStream   = "skip_columns";

        public const string DeviceGridItemAttributeStorageType = "DSCase/Grid/Item/Attribute";
        /// <summary>
        /// GetType(string) looks for this suffix in a storage type string to choose the backup
        /// storage kind.
        /// </summary>
        public const string IPhoneBackup = "IPhoneBackup";
    }

    /// <summary>
    /// DSStorage common properties.
    /// </summary>
    public static class DSStorage
    {
        /// <summary>
        /// Any node that is not a StorageNode, including null, yields Unknown. For every other node
        /// the result depends only on its StorageType string.
        /// </summary>
        public static DSStorageType GetType(INode node)
        {
            var storageNode = node as StorageNode;
            if (storageNode == null)
                return DSStorageType.Unknown;
            return GetType(storageNode.StorageType);
        }

        /// <summary>
        /// Only the suffix is tested, with the culture-sensitive, case-sensitive comparison of
        /// single-argument EndsWith. A type such as "DSCase/IPhoneBackup" gives IPhoneBackup, any
        /// string without that suffix gives DSCase, and this overload never returns Unknown.
        /// </summary>
        public static DSStorageType GetType(string storageType)
        {
            return storageType.EndsWith(Names.IPhoneBackup) ?
                DSStorageType.IPhoneBackup : DSStorageType.DSCase;
        }
    }
}
