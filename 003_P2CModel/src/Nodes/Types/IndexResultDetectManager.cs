/*
 * Loads thumbnail data for the IndexResultNode children of one node, a page at a time, on a
 * background thread. Requesting a page aborts any running worker and resets the previous page's
 * nodes. The worker either replays a page it already built or reads every child not yet read into
 * a new page. Results go out through DetectResultPart in batches, followed by one finish event.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using System.Threading;
using dorlafen.Interfaces;


namespace P2CModel.Nodes.Types
{
	public class IndexResultDetectManager : IPartialDetectManager
	{
		#region Page Class
		/// <summary>
		/// A page keeps only the nodes whose Thumbnail came back non-null.
		/// </summary>
		class Page
		{
			public int PageNumber;

			/// <summary>
			/// Releases detect data for the page's nodes; every entry is cast to IndexResultNode,
			/// so only that type may be added.
			/// </summary>
			public void Clear()
			{
				foreach (IndexResultNode node in Results)
				{
					node.ResetDetectData();
				}
			}

			public List<IDetectingNode> Results = new List<IDetectingNode>();
		};

		#endregion

		/// <summary>
		/// Held by the worker around SetDetectData and by StopThread around Abort, so an abort
		/// cannot be requested while a node is inside SetDetectData.
		/// </summary>
		private object synAbort = new object();
		private INode baseNode;
		private Thread detectingThread = null;
		private Page currentPage = null;

		private List<Page> pages = new List<Page>();
		/// <summary>
		/// Index of the first child of baseNode not yet placed on a page; pages.Count and this
		/// value change together under the pages lock.
		/// </summary>
		private int lastReaded = 0;
		private IConfig config = Model.Model.MainModel.Config;

		private DateTime lastSendTime;

		#region constructors

		public IndexResultDetectManager(INode baseNode)
		{
			this.baseNode = baseNode;
		}

		#endregion

		public event P2CModel.Sessions.DetectSession.DetectFinishedDelegate DetectFinished;
		public void StartDetection (bool createThumbnails)
		{
			GetPage(0);
		}

		public void StopDetection()
		{
			StopThread();
			if (currentPage != null)
			{
				currentPage.Clear();
			}
		}

		public event DetectResultPartDelegate DetectResultPart;

		public event DetectResultFinishedDelegate DetectResultFinished;
	
		/// <summary>
		/// Runs asynchronously: results arrive later through the events, not from this call.
		/// </summary>
		public void GetPage(int pageNumber)
		{
			StartThread(pageNumber);
		}

		public int CurrentPageCount
		{
			get
			{
				lock(pages)
				{
					return pages.Count;
				}
			}
		}

		#region helper routines

		/// <summary>
		/// Order matters: the old worker must be stopped before currentPage is cleared, or it could
		/// still be filling that page.
		/// </summary>
		private void StartThread(object ob)
		{
			StopThread();
			if (currentPage != null)
			{
				currentPage.Clear();
				currentPage = null;
			}
			detectingThread = new Thread(new ParameterizedThreadStart(DetectThreadRun));
			detectingThread.Start(ob);
		}

		/// <summary>
		/// Join blocks until the aborted worker has left its catch block, so no two workers
		/// overlap.
		/// </summary>
		private void StopThread()
		{
			if (detectingThread != null && detectingThread.IsAlive)
			{
				lock (synAbort)
				{
					detectingThread.Abort();
				}
				detectingThread.Join();
			}
		}

		/// <summary>
		/// Sends a batch when it has reached ThumbnailsMaxCountToAdd nodes or more than
		/// ThumbnailsSendLimit milliseconds have passed since the last send; with a limit of 20,
		/// the twentieth node triggers a send.
		/// </summary>
		private bool CheckSending(List<IDetectingNode> nodesToUpdate)
		{
			if (nodesToUpdate.Count >= config.ThumbnailsMaxCountToAdd)
				return true;

			DateTime dt = DateTime.Now;

			if ((dt - lastSendTime).TotalMilliseconds > config.ThumbnailsSendLimit)
				return true;

			return false;
		}

		/// <summary>
		/// The argument is a boxed page number. Only an existing page is replayed; any other number
		/// builds a new page numbered pages.Count. For example, with two pages built, asking for
		/// page 5 creates page 2.
		/// </summary>
		private void DetectThreadRun(object ob)
		{
			try
			{
				lastSendTime = DateTime.Now;

				Page page = null;
				
				if (ob != null)
				{
					int pageNumber = (int)ob;
					lock (pages)
					{
						if (pageNumber < pages.Count)
							page = pages[pageNumber];
					}
				}

				List<IDetectingNode> nodesToUpdate = new List<IDetectingNode>();

				// Replaying sends in batches set by CheckSending; the remainder is sent after the
				// branch.
				if (page != null)
				{
					foreach (IndexResultNode inode in page.Results)
					{
						lock (synAbort)
						{
							inode.SetDetectData(this, null, null, 0, false);
						}
						if (inode.Thumbnail != null)
						{
							nodesToUpdate.Add(inode);
							if (CheckSending(nodesToUpdate))
							{
								if (DetectResultPart != null)
									DetectResultPart(page.PageNumber, nodesToUpdate);
								lastSendTime = DateTime.Now;
								nodesToUpdate.Clear();
							}
						}
					}
					currentPage = page;
				}
				else
				{
					// A new page takes all remaining children in one pass and reports them in a
					// single DetectResultPart call, so the remainder check below finds an empty
					// list here.
					Page newPage = new Page();
					newPage.PageNumber = pages.Count;

					int readIndex = lastReaded;
					lock (baseNode.Nodes)
					{
						while (readIndex < baseNode.Nodes.Count)
						{
							IndexResultNode inode = baseNode.Nodes[readIndex] as IndexResultNode;
							if (inode != null)
							{
								lock (synAbort)
								{
									inode.SetDetectData(this, null, null, 0, false);
								}
								if (inode.Thumbnail != null)
								{
									newPage.Results.Add(inode);
									nodesToUpdate.Add(inode);
								}

							}
							readIndex++;
						}
						if (DetectResultPart != null)
							DetectResultPart(newPage.PageNumber, nodesToUpdate);
						lastSendTime = DateTime.Now;
						nodesToUpdate.Clear();
					}

					lock (pages)
					{
						lastReaded = readIndex;
						pages.Add(newPage);
					}
					currentPage = newPage;
				}
				if (nodesToUpdate.Count > 0)
				{
					if (DetectResultPart != null)
						DetectResultPart(currentPage.PageNumber, nodesToUpdate);
				}
				// true means every child has been read. DetectFinished is raised only when
				// DetectResultFinished has no subscribers.
				if (DetectResultFinished != null)
				{
					if (lastReaded >= baseNode.Nodes.Count)
						DetectResultFinished(true);
					else
						DetectResultFinished(false);
				}
				else if (DetectFinished != null)
					DetectFinished();
			}
			catch (ThreadAbortException)
			{
				//do nothing. Any user can call StopThread() whenever he wants
			}
			catch (Exception ex)
			{
				// Any other failure is passed to the model's exception handler instead of ending
				// the process.
				Model.Model.MainModel.OnProcessException(ex);
			}
		}

		#endregion
	}
}
