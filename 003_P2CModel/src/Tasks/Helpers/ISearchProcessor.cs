/*
 * Search contracts. ISearchCreator builds an ISearchProcessor for one node or a collection in a
 * given search mode. ISearchParams writes its settings for a SearchInfo in binary or text form.
 * The processor reports state and results through events and counters, and gives out stored
 * results through GetResults. ISearchStarter starts or resumes a task or creates a fresh
 * processor.
 */
using System.Collections.Generic;
using System.IO;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;

namespace P2CModel.Tasks.Helpers
{
	/// <summary>
	/// Интерфейс для словосочетаний и их производных
	/// </summary>
	public interface ISearchCreator
	{
		ISearchProcessor Create(INode node, SearchModesEnum searchMode);
		ISearchProcessor Create(INodeCollection nodes, SearchModesEnum searchMode);
	}

	/// <summary>
	/// Параметры поиска
	/// </summary>
	public interface ISearchParams
	{
		int Id { get; }

		void MakeStrDates();
		/// <summary>
		/// Writes these parameters in binary form for the given SearchInfo. ToString gives the text
		/// form for the same SearchInfo.
		/// </summary>
		void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw);
		string ToString(SearchInfo searchInfo);
	}

	public interface ISearchProcessor
	{
		event SearchUserMessageDelegate SearchUserMessage;
		/// <summary>
		/// Raised around the results limit that MaxResultsCounterReached reports.
		/// </summary>
		event SearchProcessorDelegate PausedOnResultsLimit;
		event SearchProcessorDelegate ResumedOnResultsLimit;
		event SearchResultDelegate SearchResultsAdded;
		event SearchProcessorDelegate Restarted;
		event SearchProcessorFlagDelegate StateChanged;
		event SearchProcessorDelegate Disposed;

		INode BaseNode { get; }
		string NodeName { get; }
		ITasksProvider Provider { get; }
		int ItemsCount { get; }
		/// <summary>
		/// PlacesCount and HitsCount are ulong while ItemsCount is int, so the place and hit totals
		/// can go past the int range.
		/// </summary>
		ulong PlacesCount { get; }
		ulong HitsCount { get; }
		List<INode> NodesToSearchIn { get; }
		SearchInfo SearchInfo { get; set; }
		bool MaxResultsCounterReached { get; }
		/// <summary>
		/// Per-source result counts, named for chat, Ie, email, file and registry results.
		/// </summary>
		int ChatMessages { get; }
		int IeMessages { get; }
		int EmailMessages { get; }
		int FilesCount { get; }
		int RegCount { get; }
		int Id { get; }
		bool IsFinished { get; }
		bool IsStarted { get; }
		ISearchStarter SearchStarter { get; }
		List<string> PathsToSearchIn { get; }

		/// <summary>
		/// Takes the last id the caller already has and a maximum count. It delivers the results
		/// through the delegate instead of a return value.
		/// </summary>
		void GetResults(int last_Id, int maxCount, ResultDataDelegate del);
	}

	public interface ISearchStarter
	{
		void StartTask();
		void ResumeTask();
		ISearchProcessor CreateNew();
		List<string> BaseNodeTypes { get; }
	}

	public delegate void ManySearchResultDelegate();
	public delegate void SearchProcessorDelegate(ISearchProcessor searchProcessor);
	public delegate void SearchProcessorFlagDelegate(ISearchProcessor searchProcessor, bool flag);
	public delegate void SearchResultDelegate(List<SearchResultData> addedResults);
	/// <summary>
	/// Receives the connection, the storages, the user contexts and the serialized parameter
	/// buffer.
	/// </summary>
	public delegate void SearchStartDelegate(Connection connection, List<StorageWrapper> storages, List<UserContext> contexts, byte[] buffer);
	public delegate void SearchUserMessageDelegate(string message);
}
