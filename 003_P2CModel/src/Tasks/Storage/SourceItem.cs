using System.IO;
using System;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// Represents a single item for export
    /// </summary>
    public class SourceItem
    {
        /// <summary>
        /// Initializes a new instance of the SourceItem class with the provided path and type.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="type"></param>
        public SourceItem(string path, SourceType type)
        {
            // Values are stored as given, with no check for null or an empty path.
            this.sourcePath = path;
            this.sourceType = type;
        }

        /// <summary>
        /// Object path passed as identification of item to export
        /// </summary>
        public string sourcePath;

        /// <summary>
        /// Specifies the type of the item for export
        /// </summary>
        public SourceType sourceType;

        /// <summary>
        /// To string conversion returns path.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the path as given, so it can be null.
            return sourcePath;
        }

        public enum SourceType
        {
            File,
            Folder
        }
    }
}
