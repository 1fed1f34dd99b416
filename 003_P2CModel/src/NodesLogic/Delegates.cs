/*
 * Delegate types for node events: child additions, resets, read and error notices, searches, check
 * changes, detection results and storage node setup.
 */
using System;
using System.Collections.Generic;

namespace P2CModel.NodesLogic
{
    public delegate void UpdatedCountsDelegate();

    /// <summary>
    /// The handler receives the parent node together with the collection of children that were just
    /// added.
    /// </summary>
    public delegate void AddedChildsDelegate(INode node, INodeCollection childs);

    public delegate void INodeDelegate(INode node);

    public delegate void INodeFlagDelegate(INode node, bool flag);

    public delegate void INodeErrorDelegate(INode node, Exception ex);

    public delegate void INodeMessageDelegate(INode node, string message);

    public delegate void INodeSearchDelegate(INode node, Tasks.Helpers.SearchModesEnum searchMode);
    /// <summary>
    /// Same as INodeSearchDelegate, but it passes a whole node collection with one search mode.
    /// </summary>
    public delegate void INodeCollectionSearchDelegate(INodeCollection nodes, Tasks.Helpers.SearchModesEnum searchMode);

    public delegate void INodeCollectionDelegate(INodeCollection nodes);

    public delegate void PropertyBagDelegate(UtilsLib.PropertyUtils.PropertyBag propBag);

    /// <summary>
    /// Receives the storage node together with a URL string at its first initialization.
    /// </summary>
    public delegate void StorageNodeInitFirstDelegate(StorageNode storageNode, string url);

    /// <summary>
    /// Marks the end of detection results. Its bool argument carries the totaly flag.
    /// </summary>
    public delegate void DetectResultFinishedDelegate(bool totaly);

    /// <summary>
    /// Delivers one page of detection results, identified by its page number.
    /// </summary>
    public delegate void DetectResultPartDelegate(int pageNumber, List<IDetectingNode> results);

    public delegate void DetectedDelegate(IDetectingNode detectingNode);

    /// <summary>
    /// The ObjectRef&lt;bool&gt; wrapper lets the handler write a continue value that the caller
    /// can read after the call; a plain bool parameter could not carry it back.
    /// </summary>
    public delegate void DeterminatedReadDelegate(IDeterminatedNode child, UtilsLib.Generic.ObjectRef<bool> _continue);

    public delegate void CheckChangedDelegate(NodeCheckState state);

    public delegate void StorageNodeDelegate(StorageNode storageNode);
}
