using dorlafen.Interfaces;
using P2CModel.NodesLogic;

namespace P2CModel.CounterLogic
{
    /// <summary>
    /// Signature of the handler for CountUpdated.
    /// </summary>
    public delegate void ICounterContainerDelegate(ICounterContainer counterContainer);

    /// <summary>
    /// Contains all data set related to count and has ability to convert it into human readable string
    /// </summary>
    public interface ICounterContainer
        : ICallInsertRemove, ICallUpdatable, ICallDisposable, INode
    {
        /// <summary>
        /// Retrieves the number of messages in a folder 
        /// </summary>
        int MessageCount { get; }

        /// <summary>
        /// Has the message counting been finished
        /// </summary>
        bool MessagesReaded { get; }

        /// <summary>
        /// Starts or performs counting of the messages in this folder. MessagesReaded reports when
        /// it has finished.
        /// </summary>
        void ReadMessageCount();

        /// <summary>
        /// Retrieves the number of messages in subfolders
        /// </summary>
        int SubFoldersMessageCount { get; }

        /// <summary>
        /// Indicates whether the subfolder counting has been finished
        /// </summary>
        bool SubFoldersReaded { get; }

        /// <summary>
        /// Reports whether the folder list has been read, which ReadFolders or BeginReadFolders
        /// produce.
        /// </summary>
        bool FoldersReaded { get; }

        event ICounterContainerDelegate CountUpdated;

        void ReadFolders();

        /// <summary>
        /// Starts reading folders without waiting for completion, unlike ReadFolders.
        /// </summary>
        void BeginReadFolders();

        /// <summary>
        /// Human-readable text built from the counters.
        /// </summary>
        string ProcessedString { get; }
        /// <summary>
        /// Copies the counter state from another container into this one.
        /// </summary>
        void CopyCounter(ICounterContainer counterContainer);
    }
}
