/*
 * Maps a node type string to a bookmark data type by ordered, case-sensitive substring tests.
 */
using System;
using System.Linq;
using static dorlafen.Interfaces.CaseDB.Bookmark;

namespace P2CModel.Nodes.Bookmarks.Tools
{
    public class BookmarkUtils
    {
       public static BookmarkDataType GetBookmarkDataType(string nodeType)
        {
            var bookmarkDataType = BookmarkDataType.Others;
            // Order matters: "NEMX/Message" is tested before "NEMX", so it yields MessageImage
            // while other NEMX strings yield MessageOriginal. A string containing both "File" and
            // "Folder" yields File, and anything else yields Others.
            if (nodeType.Contains("NEMX/Message"))
            {
                bookmarkDataType = BookmarkDataType.MessageImage;
            }
            else if (nodeType.Contains("NEMX"))
            {
                bookmarkDataType = BookmarkDataType.MessageOriginal;
            }
            else if (nodeType.Contains("File"))
            {
                bookmarkDataType = BookmarkDataType.File;
            }
            else if (nodeType.Contains("Folder"))
            {
                bookmarkDataType = BookmarkDataType.Folder;
            }

            return bookmarkDataType;
        }
    }
}
