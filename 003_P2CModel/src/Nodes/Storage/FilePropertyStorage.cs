using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Parsers;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using UtilsLib;
using UtilsLib.Generic;
using UtilsLib.Utills;
using dorlafen.Interfaces;
using SessionsWrapper;
using System.Collections;
using UtilsLib.PropertyUtils;
using static dorlafen.Interfaces.CaseDB.Bookmark;
using System.Security.AccessControl;
using System.Xml.Xsl;

namespace P2CModel.Nodes.Storage
{
    namespace FilePropertyStorage
    {

        /// <summary>
        /// One item of a property array. Its streams are read as soon as it is built, so VarType
        /// and StrValue are set before first use.
        /// </summary>
        [NodeType("FilePropertyStorage")]
        public class FilePropertyArrayItemNode : StorageNode, IFileStreamNode
        {
            #region IStorageNodeGenerator Members

            public class FilePropertyArrayItemNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FilePropertyArrayItemNode(parent, storage);
                }

                #endregion
            }

            #endregion

            string varType = "";
            string strValue = "";

            public FilePropertyArrayItemNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {

                // Reads the streams right away. The IsContainer getter then finds the nodes
                // already loaded and does not read them again.
                Read();
            }

            protected override bool MinimizeNativeMemory
            {
                get
                {
                    return false;
                }
            }

            public override string IconName
            {
                get
                {
                    return "property";
                }
            }

            public override bool IsContainer
            {
                get
                {
                    bool lockTaken = false;
                    try
                    {
                        // Uses Monitor.Enter with the taken flag, so the finally block releases
                        // only a lock that was really taken.
                        Monitor.Enter(nodes, ref lockTaken);
                        if (!NodesReaded)
                            Read();

                        // The item counts as a container only when reading produced at least one
                        // child.
                        return nodes.Count > 0;
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(nodes);
                    }

                }
            }

            public string VarType
            {
                get
                {
                    return varType;
                }
            }

            public string StrValue
            {
                get
                {
                    return strValue;
                }
            }

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FileProperties."; }
            }


            #region IFileStreamNode Members

            /// <summary>
            /// Opens the raw "binary_file" stream. The caller owns the wrapper and must dispose it.
            /// </summary>
            public RandomStreamWrapper GetFileRandomStream()
            {
                return (RandomStreamWrapper)this.Storage.OpenStream("binary_file");
            }

            public SessionsWrapper.IStream GetFileStream()
            {
                // The wrapper is disposed when this block ends, right after the RandomNStream is
                // built around it.
                using (var wrapper = (RandomStreamWrapper)this.Storage.OpenStream("binary_file"))
                {
                    return new RandomNStream(wrapper);
                }
            }

            public SessionsWrapper.IStream GetFileStream(string streamName)
            {
                using (var wrapper = (RandomStreamWrapper)this.Storage.OpenStream(streamName))
                {
                    return new RandomNStream(wrapper);
                }
            }

            /// <summary>
            /// No stream adapter is provided for this node type.
            /// </summary>
            public StreamAdapterRef GefFileStreamAdapterRef()
            {
                return null;
            }

            public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
            {
                return null;
            }


            #endregion
        }
    }

    namespace FilePropertyStorage
    {
        [NodeType("FilePropertyStorage")]
        [NodeType("Acquirable")]
        public class FilePropertyNode : DetectingFileNode
        {
            #region IStorageNodeGenerator Members

            public class FilePropertyNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FilePropertyNode(parent, storage);
                }

                #endregion
            }

            #endregion


            public IEnumerable<string> PropertiesColumnsNames
            {
                get
                {
                    return propertiesColumnsNames;
                }
            }

            /// <summary>
            /// The name depends only on id. For example, id 5 gives "Property_5" whatever the set
            /// GUID is.
            /// </summary>
            public static string GetPropertyResourceName(string propertySetGuid, int id)
            {
                string resourceStr = string.Format("Property_{0}", id);
                return resourceStr;
            }

            private List<string> propertiesColumnsNames = new List<string>();

            public FilePropertyNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
                // Reads the child nodes before the column names are collected from the stream
                // buffer.
                Read();

                try
                {
                    propertiesColumnsNames.Clear();
                    // The column names come from the storage's raw stream buffer, not from
                    // ProcessStream, so they are collected here in the constructor.
                    byte[] streamBuffer = storage.GetStreamBuffer();

                    // This exception is caught by the general handler below. The node is still
                    // built, with no columns.
                    if (streamBuffer == null)
                        throw new Exception("Storage not support GetStreamBuffer");

                    using (DisposableList<IStreamValue> streamList = StreamParser.ParseStreamBuffer(streamBuffer))
                    {

                        foreach (IStreamValue stream in streamList)
                        {
                            // Each stream whose name ends in "_column_property" holds one column
                            // name as a string. The names keep stream order.
                            if (stream.Name.EndsWith("_column_property"))
                                propertiesColumnsNames.Add((string)stream.Value);
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    throw;
                }
                catch (GeneralNetworkNativeException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    Model.Model.MainModel.OnProcessException(exc);
                }
            }

            public override string IconName
            {
                get
                {
                    return "property";
                }
            }

            protected override bool MinimizeNativeMemory
            {
                get
                {
                    return false;
                }
            }

            public override bool IsContainer
            {
                get
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(nodes, ref lockTaken);
                        if (!NodesReaded)
                            Read();

                        return nodes.Count > 0;
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(nodes);
                    }

                }
            }

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FileProperties."; }
            }
        }

        [NodeType("FilePropertyStorage")]
        [NodeType("Bookmarkable", Data = BookmarkDataType.Link)]
        [NodeType("Acquirable")]
        public class FilePropertySetNode :
            CounterStorageNode, IGridNode
        {
            #region ColumnsPredicate

            /// <summary>
            /// Matches column names that appear in the skip list. It is used with RemoveAll.
            /// </summary>
            public class ColumnsPredicate
            {
                private string[] skipColumns;

                public ColumnsPredicate(string[] skipColumns)
                {
                    this.skipColumns = skipColumns;

                }

                public Predicate<string> Match
                {
                    get
                    {
                        return new Predicate<string>(IsMatch);
                    }
                }

                /// <summary>
                /// Exact comparison, case included, using the current culture's rules.
                /// </summary>
                private bool IsMatch(string s)
                {
                    foreach (string skip in skipColumns)
                        if (String.Compare(skip, s) == 0)
                            return true;
                    return false;
                }
            }

            #endregion

            bool gridBinary = false;

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FileProperties."; }
            }

            #region IStorageNodeGenerator Members

            public class FilePropertySetNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FilePropertySetNode(parent, storage);
                }

                #endregion
            }

            #endregion

            private List<string> propertiesColumnsNames = new List<string>();

            public FilePropertySetNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
                try
                {
                    propertiesColumnsNames.Clear();
                    byte[] streamBuffer = storage.GetStreamBuffer();

                    if (streamBuffer == null)
                        throw new Exception("Storage not support GetStreamBuffer");

                    using (DisposableList<IStreamValue> streamList = StreamParser.ParseStreamBuffer(streamBuffer))
                    {

                        foreach (IStreamValue stream in streamList)
                        {
                            if (stream.Name.EndsWith("_column_property"))
                                propertiesColumnsNames.Add((string)stream.Value);
                        }
                    }
                }
                catch (GeneralNetworkNativeException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    Model.Model.MainModel.OnProcessException(exc);
                }
            }

            protected override bool MinimizeNativeMemory
            {
                get
                {
                    return false;
                }
            }

            public override string IconName
            {
                get
                {
                    return "properties";
                }
            }

            public bool GridBinary
            {
                get
                {
                    return gridBinary;
                }
            }

            public ISortingValueCreator SortingValueCreator
            {
                get
                {
                    return null;
                }
            }

            public IEnumerable<string> PropertiesColumnsNames
            {
                get
                {
                    return propertiesColumnsNames;
                }
            }

            /// <summary>
            /// The column string is split on ';'. For example, "Size;Date" removes every column
            /// named "Size" or "Date". Empty entries remove only empty column names. A null
            /// columnStr throws.
            /// </summary>
            public void SkipColumns(string columnStr)
            {
                string[] skipColumns = columnStr.Split(';');
                propertiesColumnsNames.RemoveAll(new ColumnsPredicate(skipColumns).Match);
            }

            /// <summary>
            /// "grid_binary" must hold a bool and "message_count" an int. Any other type makes the
            /// cast throw. Both streams are kept from the base class.
            /// </summary>
            protected override void ProcessStream(IStreamValue stream)
            {
                switch (stream.Name)
                {
                    case "grid_binary":
                        gridBinary = (bool)stream.Value;
                        return;

                    case "message_count":
                        messageCount = (int)stream.Value;
                        return;

                    default:
                        base.ProcessStream(stream);
                        return;

                }
            }
        }

        [NodeType("Bookmarkable", Data = BookmarkDataType.Link)]
        [NodeType("Acquirable")]
        [NodeType("FilePropertyStorage")]
        public class FileStorageRootNode : FileCounterNode
        {
            #region IStorageNodeGenerator Members

            public class FileStorageRootNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FileStorageRootNode(parent, storage);
                }

                #endregion
            }

            #endregion

            public override string IconName
            {
                get
                {
                    return "plugin";
                }
            }

            public IEnumerable<string> PropertiesColumnsNames
            {
                get
                {
                    return propertiesColumnsNames;
                }
            }

            private List<string> propertiesColumnsNames = new List<string>();

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FileProperties."; }
            }

            /// <summary>
            /// Collects the grid column names in the same way as the other file property nodes. A
            /// failure only leaves the list empty.
            /// </summary>
            public FileStorageRootNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
                try
                {
                    propertiesColumnsNames.Clear();
                    byte[] streamBuffer = storage.GetStreamBuffer();

                    if (streamBuffer == null)
                        throw new Exception("Storage not support GetStreamBuffer");

                    using (DisposableList<IStreamValue> streamList = StreamParser.ParseStreamBuffer(streamBuffer))
                    {

                        foreach (IStreamValue stream in streamList)
                        {
                            if (stream.Name.EndsWith("_column_property"))
                                propertiesColumnsNames.Add((string)stream.Value);
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    throw;
                }
                catch (GeneralNetworkNativeException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    Model.Model.MainModel.OnProcessException(exc);
                }
            }
        }

        [NodeType("Bookmarkable", Data = BookmarkDataType.Link)]
        [NodeType("Acquirable")]
        [NodeType("FSFolder")]
        [NodeType("FilePropertyStorage")]
        public class FileStorageFolderNode : FileCounterNode,
                IDetectManagerProvider
        {
            private NodeDetectManager detectManager;

            #region IStorageNodeGenerator Members

            public class FileStorageFolderNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FileStorageFolderNode(parent, storage);
                }

                #endregion
            }

            #endregion

            public override string IconName
            {
                get
                {
                    return "filestorage";
                }
            }

            public IEnumerable<string> PropertiesColumnsNames
            {
                get
                {
                    return propertiesColumnsNames;
                }
            }

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FileProperties."; }
            }

            private List<string> propertiesColumnsNames = new List<string>();

            public FileStorageFolderNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
                try
                {
                    // The detect manager is created first, so it exists even if reading the column
                    // names fails afterwards.
                    detectManager = new NodeDetectManager(this);

                    propertiesColumnsNames.Clear();
                    byte[] streamBuffer = storage.GetStreamBuffer();

                    if (streamBuffer == null)
                        throw new Exception("Storage not support GetStreamBuffer");

                    using (DisposableList<IStreamValue> streamList = StreamParser.ParseStreamBuffer(streamBuffer))
                    {

                        foreach (IStreamValue stream in streamList)
                        {
                            if (stream.Name.EndsWith("_column_property"))
                                propertiesColumnsNames.Add((string)stream.Value);
                        }
                    }
                }
                catch (GeneralNetworkNativeException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    Model.Model.MainModel.OnProcessException(exc);
                }
            }

            #region IDetectManagerProvider Members

            public IDetectManager DetectManager
            {
                get { return detectManager; }
            }

            #endregion
        }
    }
}
