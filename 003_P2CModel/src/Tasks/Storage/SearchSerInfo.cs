/*
 * Snapshot of a SearchTask for task storage. The task constructor copies the node name, URL,
 * search settings, base node types and result counters from the task and its SearchProcessor. The
 * parameterless constructor leaves those fields unset for deserialization.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
namespace P2CModel.Tasks.Storage
{
	[Serializable]
	public class SearchSerInfo: TaskSerializationInfo
	{
		public string NodeName;
		public string URL;
		public SearchInfo SearchInfo;
		public List<string> BaseNodeTypes;
		public List<SearchResultData> SearchResults = new List<SearchResultData>();
		public List<string> PathsToSearchIn = new List<string>();
		public int ChatMessages;
		public int IeMessages;
		public int EmailMessages;
		public int FilesCount;
		public int RegCount;
		public int ItemsCount;
		
		public SearchSerInfo()
		{
			
		}
		public SearchSerInfo(SearchTask task):base(task)
		{
			NodeName = task.NodeName;
			URL = task.URL;
			SearchInfo = task.SearchProcessor.SearchInfo;
			ItemsCount = task.SearchProcessor.ItemsCount;
			BaseNodeTypes = task.BaseNodeTypes;
			
			ChatMessages = task.SearchProcessor.ChatMessages;
			EmailMessages = task.SearchProcessor.EmailMessages;
			IeMessages = task.SearchProcessor.IeMessages;
			FilesCount = task.SearchProcessor.FilesCount;
			RegCount = task.SearchProcessor.RegCount;
			
			// When the processor holds no explicit paths, the name paths of the nodes it searches
			// are recorded instead, so the list ends up empty only when both are empty.
			if (task.SearchProcessor.PathsToSearchIn.Count == 0) 
			{
				foreach (INode node in task.SearchProcessor.NodesToSearchIn) 
				{
					PathsToSearchIn.Add(node.NamePath);
				}
			}
			else
			{
				PathsToSearchIn.AddRange(task.SearchProcessor.PathsToSearchIn);
			} 
		}
	}
}
