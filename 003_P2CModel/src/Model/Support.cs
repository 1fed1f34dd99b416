/*
 * Declares the model's event and callback delegate signatures in one place. Every one returns
 * void, so where a handler must answer, the signature carries a ref parameter or an ObjectRef<T>
 * argument instead.
 */
using System;

namespace P2CModel.Model
{
    /// <summary>
    /// The two ref parameters let a handler write back the key it used and whether the image was
    /// added; since they are ref, not out, callers must pass variables that are already assigned.
    /// </summary>
    public delegate void AddNativeImageDelegate(byte[] imageData, byte[] imageDataLarge, ref string key, ref bool added);
    public delegate void BoolHandler(bool value);
    public delegate void CaseDelegate(P2CModel.Model.Case _case);
    /// <summary>
    /// Receives only an ObjectRef&lt;bool&gt; and no case data, so that flag is a handler's sole
    /// input and output.
    /// </summary>
    public delegate void CaseUpdatingDelegate(UtilsLib.Generic.ObjectRef<bool> cancelUpdate);
    public delegate void ColorOptionsChangedDelegate();
    public delegate void DataAcquisitionTaskFinishedDelegate(string fCPath, P2CModel.Tasks.ITask task);
    public delegate void DataAcquisitionTaskStartDelegate(string fCPath, P2CModel.Tasks.ITask task);
    public delegate void DatabaseRootNodesDelegate(System.Collections.Generic.List<P2CModel.Nodes.Hashes.DatabaseRootNode> nodes);
    public delegate void FontSizeOptionsChangedDelegate();
    public delegate void GetBookmarkInformationDelegate(P2CModel.Nodes.Bookmarks.BookmarkInfo info, UtilsLib.Generic.ObjectRef<bool> cont);
    /// <summary>
    /// The incoming name is a plain string and the reply goes through the ObjectRef&lt;string&gt;;
    /// the next delegate follows the same pattern with a node and a URL.
    /// </summary>
    public delegate void GetEvidenceNameDelegate(string name, UtilsLib.Generic.ObjectRef<string> outName);
    public delegate void GetNodeURLModelDelegate(P2CModel.NodesLogic.INode node, UtilsLib.Generic.ObjectRef<string> url);
    public delegate void HashesDatabaseChangedDelegate(bool update);
    public delegate void LinkAttachedHashesDelegate(System.Threading.ThreadStart startLink);
    public delegate void LogOptionsChangedDelegate();
    public delegate void ManyResultSearchReachedDelegate(P2CModel.Tasks.ITask task);
    public delegate void Md5WasChangeDelegate();
    public delegate void MountPointCheckChangedDelegate();
    public delegate void MountVirtualFolderDelegate(P2CModel.NodesLogic.IVirtualFolderMounter storageNode, System.Collections.Generic.List<string> pluginNames);
    /// <summary>
    /// The user's choice comes back through ObjectRef&lt;DeletedFileReSearching&gt;, whose members
    /// are Yes, No and Cancel.
    /// </summary>
    public delegate void NTFSLogFileChangedDelegate(P2CModel.PluginContexts.ImageContext imageContext, P2CModel.NodesLogic.INode node, UtilsLib.Generic.ObjectRef<DeletedFileReSearching> selection);
    public delegate void ProcessExceptionDelegate(Exception ex);
    public delegate void PropertyCaseChangedDelegate(string propertyName, string value);
    public delegate void ReplaceDefaultDatabaseDelegate(dorlafen.Interfaces.CaseDB.DatabaseType type, UtilsLib.Generic.ObjectRef<bool> isReplace);
    public delegate void StopUpdateSortedFilesDelegate();
    public delegate void UpdateCountersDelegate(P2CModel.CounterLogic.ICounterContainer counterContainer);
    public delegate void UpdateEvidenceSourceDelegate(P2CModel.Nodes.Storage.MountPointNode node);
    public delegate void UpdateHashesDatabaseDelegate(P2CModel.Model.Case _case);
    public delegate void UpdateSortedFilesDelegate();
    public delegate void TallevioDatabaseDelegate(bool isHashesExist);
}
