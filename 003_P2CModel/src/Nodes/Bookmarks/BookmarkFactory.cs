/*
 * Creates bookmarks for tree nodes. BookmarkFactory picks a creator by the node's runtime type, or
 * by the type of the first node's parent when bookmarking several, and falls back to a default
 * creator. Each creator builds a BookmarkInfoGetter with a proposed name, source and URL and
 * raises the main model's bookmark-information event. Unless the event cancels, the creator adds
 * the bookmark to the folder it ends up with. Only name, source, URL and node are set beforehand;
 * the folder, description, data and properties read afterwards are whatever the event's handlers
 * leave in the shared BookmarkInfo.
 */
using System;
using System.Collections.Generic;
using dorlafen.Interfaces.CaseDB;
using static dorlafen.Interfaces.CaseDB.Bookmark;
using P2CModel.Model;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;
using P2CTypes;
using UtilsLib.Generic;
using System.Text;

namespace P2CModel.Nodes.Bookmarks
{
    public static class BookmarkFactory
    {
        /// <summary>
        /// Both IndexResultNode and ReportResultsNode map to the index-result creator: one for
        /// single results, the other for a multiple bookmark of a report's child results.
        /// </summary>
        static Dictionary<Type, IBookmarkCreator> creatorsMap;
        static IBookmarkCreator defaultBookmarkCreator;

        static BookmarkFactory()
        {
            defaultBookmarkCreator = new DefaultBookmarkCreator(); 

            creatorsMap = new Dictionary<Type, IBookmarkCreator>();
        	creatorsMap.Add(typeof(IndexResultNode), new IndexResultBookmarkCreator());
            creatorsMap.Add(typeof(Nodes.Types.ReportResultsNode), new IndexResultBookmarkCreator());
        }

        static IBookmarkCreator FindCreator(Type nodeType)
        {
        	IBookmarkCreator creator = null;
            if(!creatorsMap.TryGetValue(nodeType, out creator))
            {
                foreach (var creatorsMapItem in creatorsMap)
                {
                    // The fallback matches when nodeType is a subtype of a registered type; the
                    // first match in dictionary order wins.
                    if (creatorsMapItem.Key.IsAssignableFrom(nodeType))
                    {
                        creator = creatorsMapItem.Value;
                        break;
                    }
                }
            }


            // A type that matches neither exactly nor by assignability gets the default creator,
            // so callers never receive null.
            if (creator == null)
                creator = defaultBookmarkCreator;

            return creator;
        }

		/// <summary>
		/// The report results entry of the map serves the multiple bookmark of its files; the node
		/// itself is bookmarked by the default creator.
		/// </summary>
		public static void CreateBookmark(NodesLogic.INode node)
		{
		    (node is Types.ReportResultsNode ? defaultBookmarkCreator : FindCreator(node.GetType())).CreateBookmark(node);
		}

        public static void CreateMultipleBookmark(NodesLogic.INodeCollection nodes)
        {
            // An empty collection is rejected before nodes[0] is read.
            if (nodes.Count == 0)
                throw new ArgumentException("Count of the nodes must be greater than 0");

            if (nodes.Count == 1)
            {
                // A single node is bookmarked as a plain node, so one lone index result becomes a
                // File bookmark rather than a multiple-hit one.
                CreateBookmark(nodes[0]);
                return;
            }

            // Only the first node's parent is consulted: for example, three results under a
            // ReportResultsNode go to IndexResultBookmarkCreator.CreateMultipleBookmark.
            FindCreator(nodes[0].Parent.GetType()).CreateMultipleBookmark(nodes);
        }
                
	}

	class IndexResultBookmarkCreator : IBookmarkCreator
	{
		public void CreateBookmark(NodesLogic.INode n)
		{
			// Any other node type reaches the ArgumentException below.
			var result = n as Types.IndexResultNode;
			if (result == null)
				throw new ArgumentException("Node must be of IndexResultNode type");

			// The source text is the localised header, then ": ", then the result's NamePath, and
			// the proposed URL is the result's database URL.
			var infoGetter = new BookmarkInfoGetter(result.Name, String.Format("{0}: {1}", Model.Model.MainModel.ResourceManager.GetHeader("Bookmark.SourceIndexResult"), result.NamePath), result.URLfromDB, result);
			// GetInfo is false when a handler cleared the flag, and then no bookmark is added.
			if (infoGetter.GetInfo())
				infoGetter.BookmarkParent.AddBookmark(infoGetter.BookmarkName, infoGetter.Url, infoGetter.Description, infoGetter.BookmarkData, infoGetter.BookmarkSource, BookmarkDataType.File, infoGetter.Properties);
		}

        /// <summary>
        /// Produces one database URL per line, each ending with a line break; the foreach casts
        /// every node to IndexResultNode, so any other node type throws InvalidCastException.
        /// </summary>
        static string UrlMultiple(NodesLogic.INodeCollection nodes)
        {
            StringBuilder result = new StringBuilder();

            foreach (IndexResultNode indexResNode in nodes)
            {
                result.AppendLine(indexResNode.URLfromDB);
            }

            return result.ToString();
        }

        /// <summary>
        /// Builds the types root URL followed by "?" and one "itemN=id&amp;" pair per node: results
        /// with ids 7 and 9 give root?item0=7&amp;item1=9 once the trailing character is removed.
        /// </summary>
        public static string NodesToOneURL(NodesLogic.INode parent, NodesLogic.INodeCollection nodes)
        {
            Case activeCase = null;
            Model.Model.MainModel.GetActiveCaseThrow(out activeCase);
            StringBuilder result = new StringBuilder();

            result.AppendFormat("{0}?", activeCase.TypesRootNode.URL);

            int n = 0;
            foreach (IndexResultNode resultNode in nodes)
            {
                result.AppendFormat("item{0}={1}&", n++, resultNode.IndexResult.Id);
            }
            // Removes the last '&'; with no nodes it would remove the '?' instead, but the factory
            // only reaches here with at least two nodes.
            result.Remove(result.Length - 1, 1);
            return result.ToString();
        }

        public void CreateMultipleBookmark(NodesLogic.INodeCollection nodes)
        {
            // Every multiple index-result bookmark must hang under a ReportResultsNode.
            var resultParent = nodes[0].Parent as Types.ReportResultsNode;
            if (resultParent == null)
                throw new ArgumentException("Parent must be of ReportResultsNode type");
            else
            {
                // Handlers see the newline-separated URL list in the info, but the stored bookmark
                // URL comes from NodesToOneURL rather than infoGetter.Url.
                var infoGetter = new BookmarkInfoGetter(
                    Tools.NameCreator.NameMultiple(nodes), 
                    String.Format("{0}: {1}",Model.Model.MainModel.ResourceManager.GetHeader("Bookmark.SourceIndexResult"),resultParent.NamePath), 
                    UrlMultiple(nodes),
                    resultParent);

                if (infoGetter.GetInfo())
                    infoGetter.BookmarkParent.AddBookmark(infoGetter.BookmarkName, NodesToOneURL(resultParent,nodes), infoGetter.Description, infoGetter.BookmarkData, infoGetter.BookmarkSource, BookmarkDataType.MultipleHit, infoGetter.Properties);
            }
        }
        
	}

	/// <summary>
	/// One instance is shared with the bookmark-information event, and handlers read and write its
	/// public fields directly.
	/// </summary>
	public class BookmarkInfo
	{
		// General
		public string Name;
		public string Source;
        public string URL;
        public BookmarkFolderNode Parent;
		public string Description;
		public string Data;

		// Specific
        public List<KeyPair> Properties;

        /// <summary>
        /// The bookmarked node, or for a multiple bookmark the parent of the nodes.
        /// </summary>
        public INode Node;
	}

	class BookmarkInfoGetter
	{
		/// <summary>
		/// The event receives this same instance, so values set by handlers show through the
		/// properties below.
		/// </summary>
		BookmarkInfo info = new BookmarkInfo();

		public BookmarkInfoGetter(string bookmarkName, string source, string url, INode node)
		{
			info.Name = bookmarkName;
			info.Source = source;
			info.URL = url;
			info.Node = node;
		}

		public bool GetInfo()
		{
			// The flag starts true, so the bookmark is created unless a handler sets it to false.
			ObjectRef<bool> result = new ObjectRef<bool>(true);
            Model.Model.MainModel.OnGetBookmarkInformation(info, result);

			return result.Value;
		}

		public string BookmarkName
		{
			get { return info.Name; }
		}
		
		public string BookmarkSource
		{
			get { return info.Source; }
		}

		public string Url
		{
			get { return info.URL; }
		}

        public BookmarkFolderNode BookmarkParent
		{
            get { return info.Parent; }
		}

		public string Description
		{
			get { return info.Description; }
		}

		public string BookmarkData
		{
			get {return info.Data;}
		}

        public List<KeyPair> Properties
		{
			get { return info.Properties; }
		}
	}

	class DefaultBookmarkCreator : IBookmarkCreator
	{
		#region IBookmarkCreator Members
		public void CreateBookmark(NodesLogic.INode node)
		{
            // Starts from node.URL; handlers of OnGetNodeUrl may replace it through the ObjectRef
            // before it is proposed.
            ObjectRef<string> url = new ObjectRef<string>(node.URL);
            Model.Model.MainModel.OnGetNodeUrl(node, url);

            var infoGetter = new BookmarkInfoGetter(node.Name, Tools.NameCreator.SourceName(node), url.Value, node);
		    if (infoGetter.GetInfo())
		        infoGetter.BookmarkParent.AddBookmark(infoGetter.BookmarkName, 
		                                              infoGetter.Url, 
		                                              infoGetter.Description, 
		                                              infoGetter.BookmarkData, 
		                                              infoGetter.BookmarkSource, 
		                                              Tools.NameCreator.DataType(node), 
		                                              infoGetter.Properties);
        }

        /// <summary>
        /// Source, info node and data type are taken from the first node's parent, and the stored
        /// URL comes from NameCreator.NodesToOneURL rather than the proposed URL list.
        /// </summary>
        public void CreateMultipleBookmark(NodesLogic.INodeCollection nodes)
        {
            var parent = nodes[0].Parent;

            var infoGetter = new BookmarkInfoGetter(
                Tools.NameCreator.NameMultiple(nodes), 
                Tools.NameCreator.SourceName(parent), 
                Tools.NameCreator.UrlMultiple(nodes),
                parent);
            
            if (infoGetter.GetInfo())
                infoGetter.BookmarkParent.AddBookmark(infoGetter.BookmarkName, 
                                                      Tools.NameCreator.NodesToOneURL(parent, nodes), 
                                                      infoGetter.Description, 
                                                      infoGetter.BookmarkData, 
                                                      infoGetter.BookmarkSource, 
                                                      Tools.NameCreator.DataType(parent, nodes), 
                                                      infoGetter.Properties);
        }

		#endregion
	}
}
