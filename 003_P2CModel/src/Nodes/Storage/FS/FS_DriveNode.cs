/*
 * Represents a whole drive as a storage node and works out whether a Windows smart-analysis
 * subtree belongs under it. The reader made in CreateReader raises HasSystemsOnDrive while merging
 * children, and the handler caches that answer in a locked ObjectRef. HasSmartAnalyzer triggers a
 * Read when nothing is cached and nodes have not been read yet, then throws if the answer is still
 * unknown. Dispose detaches the handler before base disposal, and stream access opens the
 * storage's binary_file stream or a named one.
 */
using System;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.NodesLogic;
using SessionsWrapper;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FS")]
    [NodeType("Drive")]
    public class FS_DriveNode : StorageNode, IFileStreamNode
    {
        /// <summary>
        /// Null until the reader reports; only FS_DriveNodeReader_HasSystemsOnDrive writes it.
        /// </summary>
        private readonly ObjectRef<bool?> hasSmartAnalyzer = new ObjectRef<bool?>(null);

        public delegate void HasSystemsOnDriveDelegate(bool has);

        public FS_DriveNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        protected override IReader CreateReader()
        {
            FS_DriveNodeReader reader = new FS_DriveNodeReader(this);
            // This subscription is the only path by which hasSmartAnalyzer gets a value; Dispose
            // removes the same handler.
            reader.HasSystemsOnDrive += FS_DriveNodeReader_HasSystemsOnDrive;
            return reader;
        }

        void FS_DriveNodeReader_HasSystemsOnDrive(bool has)
        {
            lock (hasSmartAnalyzer)
                hasSmartAnalyzer.Value = has;
        }

        public override void Dispose()
        {
            // The cast relies on reader holding the FS_DriveNodeReader built in CreateReader.
            if(reader != null)
                ((FS_DriveNodeReader) reader).HasSystemsOnDrive -= FS_DriveNodeReader_HasSystemsOnDrive;
            base.Dispose();
        }

        #region StorageNode Overriden Members
        public override string IconName
        {
            get { return "plugin"; }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.FS_Drive."; }
        } 
        #endregion

        #region IHasSmartAnalyzerNode Members
        public bool HasSmartAnalyzer
        {
            get
            {
                // Read is skipped when a value is cached or nodes were already read, so a drive
                // that was read without a report ends in the exception below rather than a second
                // read.
                bool needRead = true;
                lock (hasSmartAnalyzer)
                    needRead = !hasSmartAnalyzer.Value.HasValue && !NodesReaded;
                if (needRead)
                    Read();
                // No value here means the event was never raised, for instance when the parent is
                // not a MountPointNode or building the analyzer node threw NotFoundException.
                lock (hasSmartAnalyzer)
                    if (!hasSmartAnalyzer.Value.HasValue)
                        throw new Exception("Can not define system partitions on drive");
                return hasSmartAnalyzer.Value.Value;
            }
        } 
        #endregion

        #region IFileStreamNode Members

        public RandomStreamWrapper GetFileRandomStream()
        {
            return (RandomStreamWrapper)this.Storage.OpenStream("binary_file");
        }

        public IStream GetFileStream()
        {
            using (RandomStreamWrapper rs = (RandomStreamWrapper)this.Storage.OpenStream("binary_file"))
                return new RandomNStream(rs);
        }

        public IStream GetFileStream(string streamName)
        {
            using (RandomStreamWrapper rs = (RandomStreamWrapper)this.Storage.OpenStream(streamName))
                return new RandomNStream(rs);
        }

        public StreamAdapterRef GefFileStreamAdapterRef()
        {
            return null;
        }

        public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            return null;
        }

        #endregion
        #region Static & Nested Classes

        public class FS_DriveNodeGenerator : P2CModel.NodesLogic.IStorageNodeGenerator
        {
            public P2CModel.NodesLogic.StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FS_DriveNode(parent, storage);
            }
        }

        internal class FS_DriveNodeReader : StorageNodeReader
        {
            /// <summary>
            /// Holds the analyzer node from the latest merge so it can be disposed when the merge
            /// repeats or the reader is disposed.
            /// </summary>
            private AdvancedSaRootNode advancedSaRootNode;
            public event HasSystemsOnDriveDelegate HasSystemsOnDrive;
            public FS_DriveNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            protected override void MergeIndexingAddMissingNodes()
            {
                // A previous analyzer node is disposed before a new one is built, so the reader
                // owns at most one at a time.
                if (advancedSaRootNode != null)
                {
                    advancedSaRootNode.Dispose();
                    advancedSaRootNode = null;
                }
                try
                {
                    if (storageNode.Parent is MountPointNode)
                    {
                        advancedSaRootNode = new AdvancedSaRootNode(node, storageNode, AdvancedSaType.Windows);
                        // The event fires before the partition check, so the node records the
                        // answer whether it is true or false.
                        if (HasSystemsOnDrive != null)
                            HasSystemsOnDrive(advancedSaRootNode.AdvancedSaManager.HasSystemPartitions);
                        // Only drives with system partitions keep the node. It is indexed first,
                        // then replaces any existing AdvancedSaRootNode child under the collection
                        // lock and is announced through OnInsert.
                        if (advancedSaRootNode.AdvancedSaManager.HasSystemPartitions)
                        {
                            MergeIndexingWhileReading(advancedSaRootNode);
                            lock (node.Nodes)
                            {
                                foreach (INode n in node.Nodes)
                                {
                                    if (n is AdvancedSaRootNode)
                                    {
                                        node.Nodes.Remove(n);
                                        break;
                                    }
                                }

                                node.Nodes.Add(advancedSaRootNode);
                                node.OnInsert(advancedSaRootNode);
                            }
                        }
                        else
                        {
                            // Without system partitions the node is discarded and nothing is added
                            // to the tree.
                            advancedSaRootNode.Dispose();
                            advancedSaRootNode = null;
                        }
                    }
                }
                catch (NotFoundException)
                {
                    //Class wasnt created
                    advancedSaRootNode = null;
                }

                // The base merge runs in every case, including after a NotFoundException.
                base.MergeIndexingAddMissingNodes();
            }

            public override void Dispose()
            {
                // Releases the analyzer node this reader still holds before base disposal.
                if (advancedSaRootNode != null)
                {
                    advancedSaRootNode.Dispose();
                    advancedSaRootNode = null;
                }
                base.Dispose();
            }
        } 
        #endregion
    }
}
