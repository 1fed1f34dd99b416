using System;
using UtilsLib.PropertyUtils;
using P2CModel.NativeWrappers;
using System.IO;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using SessionsWrapper;
using System.Drawing;
using P2CModel.PluginContexts;
using P2CModel.Tasks.Helpers;
using System.Collections.Generic;
using P2CModel.LogLogic;
using UtilsLib.Generic;


namespace P2CModel.NodesLogic
{
    /// <summary>
    /// A node in the case tree; its children are read on demand, and the reading state and events
    /// tell when Nodes can be used.
    /// </summary>
    public interface INode : ICallUpdatable, ICallDisposable, IDisposable, ICallInsertRemove
    {
        event AddedChildsDelegate AddedChilds;
        event INodeDelegate ResetChilds;
        event INodeDelegate ReadFinished;
        event INodeDelegate UpdateIcon;
        event INodeDelegate UpdateColor;
        event INodeErrorDelegate Error;
        event CheckChangedDelegate CheckChange;

        bool IsChecked { get; }
        NodeCheckState CheckState { get; }
        INode Parent { get; }
        string URL { get; }
        string Path { get; }
        bool IsContainer { get; }
        NodeCategory Category { get; }
        /// <summary>
        /// NodesReaded means children have been read; IsReading means a read is under way.
        /// </summary>
        bool NodesReaded { get; }
        bool IsReading { get; }

        /// <summary>
        /// Blocks the caller until a read that is under way ends.
        /// </summary>
        void WaitEndReading();

        INodeCollection Nodes { get; }
        string Name { get; }
        string URLName { get; }
        string NamePath { get; }
        bool IsDisposed { get; }
        bool IsPartialyCleared { get; }
        string IconName { get; }
        Color Color { get; }
        Color BackgroundColor { get; }

        /// <summary>
        /// The property bag is handed to a delegate and not returned, so the node controls when and
        /// how it is accessed.
        /// </summary>
        void PropertyBagAccess(PropertyBagDelegate del);
        void GetContentAnalysisPropertyBag(PropertyBagDelegate del);

        bool CanView { get; }
        bool Navigated { get; set; }
        bool HasSkipFlag { get; }

        void Read();
        /// <summary>
        /// The WithWait variant returns only after reading has stopped; the plain call only asks it
        /// to stop.
        /// </summary>
        void AbortReading();
        void AbortReadingWithWait();
        void WaitPauseAbort();
        void Clear();
        void BeginReRead();
        void StartRead();

        /// <summary>
        /// Check this before calling StopRead on a node.
        /// </summary>
        bool CanStopRead { get; }

        void StopRead();
        void UpdateChecks(bool state);
        void Refresh();
    }

    public interface IURLConvertor
    {
        Type[] NodeTypes { get; }
        /// <summary>
        /// Both arguments are passed by ref, so a convertor can replace the URL and the resolved
        /// node together.
        /// </summary>
        void Convert(ref string URL, ref INode node, IURLConvertorParameter param);
    }

    public interface INodeFilter
    {
		/// <summary>
		/// Returns a collection, which may hold fewer nodes than the input.
		/// </summary>
		INodeCollection FilterNodes( INodeCollection nodes );
    }

    public enum NodeCheckState
    {
        Unchecked = 0,
        Checked = 1,
        /// <summary>
        /// Intermediate means a container whose children are only partly checked.
        /// </summary>
        Intermediate = 2,
        // The names of 001's check box header column.
        Uncheched = Unchecked, AllChecked = Checked, NeedUpdate = Intermediate, UncheckedPartially = Intermediate,
    }

    public enum NodeCategory
    {
        Unknown = 0,
        Case,
        Hashes,
        Types,
        AuditLog,
        Evidence,
        FiltersGroup
    }

    public interface IGridNode
    {
        ISortingValueCreator SortingValueCreator { get; }
        IEnumerable<string> PropertiesColumnsNames { get; }
    }
    public interface ISortingValueCreator
    {
        /// <summary>
        /// The returned IComparable is the key used to sort grid rows.
        /// </summary>
        IComparable CreateSortingValue(object data);
    }

    public interface IIndexedFolderNode : INode
    {
        bool ItemIndexed { get; }
    }

    public interface IIndexedItemNode : INode
    {
		/// <summary>
		/// This interface adds IndexResult and IsPersist to the indexed flag also found on
		/// IIndexedFolderNode.
		/// </summary>
		bool ItemIndexed { get; }
        IndexResultData IndexResult { get; }
        bool IsPersist { get; }
    }

    public interface IUpdatedCountsNode : INode
	{
		event UpdatedCountsDelegate UpdatedCounts;
	}

    public interface IMountPointExceptionSource
    {
        P2CModel.Nodes.Storage.MountPointNode Source { get; set; }
    }

    public interface IFsLogProviderNode
    {
        IFsLogProvider FsLogProvider { get; }
    }

    /// <summary>
    /// Detection results come page by page: request one with GetPage, receive it through
    /// DetectResultPart, and watch DetectResultFinished for the end.
    /// </summary>
    public interface IPartialDetectManager : IDetectManager
    {
        event DetectResultPartDelegate DetectResultPart;
        event DetectResultFinishedDelegate DetectResultFinished;

        void GetPage(int pageNumber);

        /// <summary>
        /// The count can grow while results are still arriving.
        /// </summary>
        int CurrentPageCount { get; }
    }

    public interface IDetectingNode : INode
    {
        bool IsP2cStorage { get; }
        bool IsDetected { get; }

		/// <summary>
		/// Список строковых описаний формата данных узла
		/// </summary>
        IEnumerable<string> StrTypes { get; }

		/// <summary>
		/// Список порядковых номеров формата данных узла
		/// </summary>
        IEnumerable<int> Types { get; }

        event DetectedDelegate Detected;
        
        /// <summary>
        /// Превью иконки для узла
        /// если нет превью – null
        /// </summary>
        Image Thumbnail { get; }

        /// <summary>
        /// Размер узла
        /// если нет размера – 0
        /// </summary>
        long Size { get; }

        /// <summary>
        /// Есть ли превью для данного узла
        /// </summary>
        bool HasThumbnail { get; }

        /// <summary>
        /// Stores everything detection found in one call; Thumbnail may be null and Size 0 when
        /// they are absent.
        /// </summary>
        void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail);
    }

	/// <summary>
	/// Интерфейс детерминированного ридера узла
	/// Такие узлы производят чтение внутренних узлов, дабы все потомки содержались в списке потомков редера этого узла.
	/// Это дает полную картину при входе в этот узел.
	/// Игнорируя рекурсию этот узел может прочитать свои внутренности.
	/// </summary>
    public interface IDeterminatedNode : INode
    {
		/// <summary>
		/// Функция читает детерминированный набор потомков
		/// и отсылает их в делегат вместо добавления к себе как обычно
		/// </summary>
		/// <param name="childsSender">делегат получателя набора читаемых узлов.</param>
		void DeterminatedRead(DeterminatedReadDelegate childsSender);
    }

    /// <summary>
    /// Управляет чтением узла
    /// </summary>
	public interface IReader : IDisposable
	{
		/// <summary>
		/// Same reading lifecycle as INode, split out so that reading can be driven apart from the
		/// node.
		/// </summary>
		bool IsReading { get; }

        void WaitEndReading();

        void Read();

        void StartRead();

        void AbortReading();

        void AbortReadingWithWait();

        void WaitPauseAbort();
        void StopRead();
    }

    public interface IFilePath
    {
        string FilePath { get; }

        bool IsFile { get; }
    }

    /// <summary>
    /// Узел файлового хранилища
    /// </summary>
    public interface IFileStreamNode : INode
    {
        /// <summary>
        /// The same file content is offered as a random-access wrapper, an IStream and an adapter
        /// reference.
        /// </summary>
        RandomStreamWrapper GetFileRandomStream();
        IStream GetFileStream();
        /// <summary>
        /// The overloads that take a stream name open a named stream of the file and not its main
        /// data.
        /// </summary>
        StreamAdapterRef GefFileStreamAdapterRef();

		IStream GetFileStream( string streamName );
		StreamAdapterRef GefFileStreamAdapterRef( string streamName );
    }

    public interface IContextNode : INode
    {
        Connection Connection { get; }
        /// <summary>
        /// Check HasContextData before reading ContextData.
        /// </summary>
        bool HasContextData { get; }
        ContextData ContextData { get; }
    }

    public interface ITextInfoNode : INode
    {
		string TextInfo { get; }
    }

    public interface IValueKeeper
    {
		object Value { get; }
    }

    public interface IStorageNodeGenerator
    {
        /// <summary>
        /// The ForChain variant below is a separate contract, so a generator may support one way of
        /// creating nodes and not the other.
        /// </summary>
        StorageNode CreateNode(INode parent, StorageWrapper storage);
    }

    public interface IStorageNodeGeneratorForChain
    {
        StorageNode CreateNodeForChain(INode parent, StorageWrapper storage);
    }

    public interface ISelectActionNode: INode
    {
		void DoSelect();
    }

    public interface ISelectDataNode: INode
    {
        /// <summary>
        /// Start and length are unsigned byte offsets within the stream of FileStreamNode.
        /// </summary>
        ulong StartPosition{ get;}
        ulong Length { get;}
        IFileStreamNode FileStreamNode { get;}
    }

    public interface ICleanableNode: INode
    {
		/// <summary>
		/// AddRef and FreeForCleaning act as a counted pair; the node can be cleared only when each
		/// AddRef has a matching free.
		/// </summary>
		void FreeForCleaning();
        void AddRef();
    }

    public interface IAdvancedReading
    {
        void SetAdvancedReading();
    }
 
    public interface IVirtualFolderMounter : INode
    {
        /// <summary>
        /// Проверяет и добавляет все возможные VFM
        /// </summary>
        bool MountVirtualFolder();

        /// <summary>
        /// Проверяет и добавляет VFM с именами плагинов, указанных в списке
        /// </summary>
        bool MountVirtualFolder(List<string> vfmPlugins);

        /// <summary>
        /// Проверяет список имен плагинов на совместимость и возвращает список всех возможных имен VFM
        /// </summary>
        List<string> CheckVFMPlugins(List<string> pluginNames);

        /// <summary>
        /// Проверяет наличие VTF в кейсе по имени плагина и добавляет к нему все VFM
        /// </summary>
        void AddDetectedVirtualFolder(List<string> pluginNames);
        /// <summary>
        /// Removes what MountVirtualFolder added.
        /// </summary>
        void RemoveVirtualFolder();
        
        /// <summary>
        /// Check AllowVFM before mounting.
        /// </summary>
        bool AllowVFM { get; }
        bool VTFAdded { get; }
    }

    interface INavigateTillFoundNode : INode
    {
        /// <summary>
        /// Walks down by URL name until a node matches.
        /// </summary>
        INode NavigateTillFound(string urlName);
    }

    public interface IAdvancedSaManagerProvider
    {
        IAdvancedSaManager AdvancedSaManager { get; }
    }

    /// <summary>
    /// любой узел, который отслеживает свой статус в БД
    /// (не только узлы со "звездочками")
    /// </summary>
    public interface IDecoratedNode : INode
    {
        /// <summary>
        /// The decorated node wraps Node and reaches its storage through StorageNode.
        /// </summary>
        INode Node { get; }
        StorageNode StorageNode { get; }
    }

    public interface IExistenceDataCounter: INode
    {
        /// <summary>
        /// Counts data items that have the given status in the database.
        /// </summary>
        int ExistenceDataCount(ExistStatus existStatus); 
    }

    public interface IHasSmartAnalyzerNode
    {
        bool HasSmartAnalyzer { get; }
    }
}
