/*
 * Builds a search-result report from a finished search. GenerateReport fills a ReportKeeper with
 * the filtered search settings, the searched text or hex bytes and the evidence sources, then asks
 * the search processor for the results. Each result arrives in SearchResultCallback, which cleans
 * OLE names and passes it to FlushSearchData. FlushSearchData makes one result entry with a hit
 * group per sub-URL, uses FillSingleHits to read the matching stream and cut context around each
 * hit, and, when exportFiles is set, exports the item and records a link. Set the write-only
 * properties before calling GenerateReport, whose finally block saves the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using P2CModel.Tasks.Helpers;
using static P2CModel.Reports.SearchReportClasses;
using P2CModel.NodesLogic;
using UtilsLib.Utills;
using UtilsLib.Generic;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using System.Diagnostics;

namespace P2CModel.Reports
{
	public class HTMLSearchResultReport : ReportBase
	{
		/// <summary>
		/// Character code 5. It is stripped when it starts an OLE stream name or the path segment
		/// after the last "Root".
		/// </summary>
		const int enquirySymbolASCIICode = 5;

		protected SearchReportClasses.ReportKeeper reportKeeper = new SearchReportClasses.ReportKeeper();
		protected int contextBefore;
		protected int contextAfter;
		protected bool exportFiles;
		protected ExportType exportType;
		protected bool includeInfo;
		protected ISearchProcessor searchProcessor;
		/// <summary>
		/// Only search parameters whose runtime type is in this list reach the report. The setter
		/// copies the given list, so later changes by the caller are not seen.
		/// </summary>
		private List<Type> usedSearchParamsTypes = new List<Type>();

		public int ContextBefore { set { contextBefore = value; } }
		public int ContextAfter { set { contextAfter = value; } }
		public bool ExportFiles { set { exportFiles = value; } }
		public bool IncludeInfo { set { includeInfo = value; } }
		public ExportType ExportType { set { exportType = value; } }
		public dorlafen.Interfaces.CaseDB.CaseInfo InvestigatorInfo { set { investigatorInfo = value; } }
		public ISearchProcessor SearchProcessor { set { searchProcessor = value; } }
		public List<Type> UsedSearchParamsTypes
		{
			set { usedSearchParamsTypes = new List<Type>(value); }
			get { return usedSearchParamsTypes; }
		}

		private static string stylesheetName = "html_search_report.xslt";
		private static string ext = ".html";

		/// <summary>
		/// These are resolved once, when the class is first used, so the main model's resource
		/// manager must exist by then.
		/// </summary>
		private static string strRawHtml = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.RawHtml");
		private static string strHeader = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.Header");
		private static string strText = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.Text");
		private static string strTo = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.rec_to");
		private static string strCc = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.rec_cc");
		private static string strBcc = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.rec_bcc");

		private static string defaultType = "Data";

		/// <summary>
		/// The base constructor receives the HTML type; subclasses overwrite type, extension and
		/// stylesheet after this runs.
		/// </summary>
		public HTMLSearchResultReport()
			: base(ReportTypes.HTML_SearchResult)
		{
			reportSettings.ReportType = ReportTypes.HTML_SearchResult;
			fileExt = ext;
			xsltStyleSheet = stylesheetName;
		}

		/// <summary>
		/// Takes the text starting five characters past the last "Root" (the word plus one
		/// separator) up to the last "?" or the end. For ".../Root/abc?enc=1" this gives "abc"; a
		/// leading character 5 is then removed.
		/// </summary>
		private string GetStorageStreamResultName(SearchResultData.SubUrlData suburl)
		{
			int iRoot = suburl.SubUrl.LastIndexOf("Root") + 5;
			int iLast = suburl.SubUrl.LastIndexOf("?");

			int length = suburl.SubUrl.Length;
			if (iLast == -1)
			{
				iLast = length;
			}

			string name = suburl.SubUrl.Substring(iRoot, iLast - iRoot);

			return DeleteEnquirySymbolFromName(name);
		}

		/// <summary>
		/// Stream storages are named from their URL, registry items by the result path, and every
		/// other storage by the sub-URL's storage name.
		/// </summary>
		private string GetSearchResultName(SearchResultData resultData, SearchResultData.SubUrlData suburl)
		{
			switch (suburl.StorageType)
			{
				case "Storage/Stream":
				case "FilePropertyStorage/Stream":
					return GetStorageStreamResultName(suburl);

				case "Registry/Key":
				case "Registry/Value":
				case "Registry/Value/Binary":
					return resultData.Path;

				default:
					return suburl.StorageName;
			}
		}

		/// <summary>
		/// Reads the text of the sub-URL's named stream and adds one SingleHit per position, with
		/// up to contextBefore characters before the match and contextAfter after it. Any
		/// exception, including an out-of-range Substring, is swallowed, so hits added before it
		/// stay and the rest are skipped. The finally block releases the opened native objects
		/// either way.
		/// </summary>
		private void FillSingleHits(Hit hit, SearchResultData.SubUrlData urlData)
		{
			List<IDisposable> objectsToDispose = null;
			System.Text.Encoding enc;
			string codePage;

			try
			{
				string text = string.Empty;

				using (P2CModel.NativeWrappers.StorageWrapper storage = NodesLogic.URLNavigator.OpenStorageByURL(urlData.SubUrl, out objectsToDispose))
				{
					List<NativeWrappers.IStreamValue> streams = storage.ReadStreams();
					foreach (NativeWrappers.IStreamValue stream in streams)
					{
						if (stream.Name == urlData.StreamName)
						{
							// Unicode and ICU streams already hold a string and binary streams are
							// decoded; any other format ends the method without adding hits.
							switch (stream.FormatId)
							{
								case NativeWrappers.StreamFormatType.enNativeUTF16:
								case NativeWrappers.StreamFormatType.enNativeIcuString:
									{
										text = stream.Value as string;
									}
									break;
								case NativeWrappers.StreamFormatType.enNativeBinary:
									{
										if (stream.Value is NativeWrappers.CsRandomStream)
										{
											var param = Utils.URLHelper.GetParameters(urlData.SubUrl);
											codePage = string.Empty;

											// An "enc" parameter in the sub-URL takes precedence
											// over the code page of the search.
											if (param.ContainsKey("enc"))
											{
												codePage = param["enc"];
											}
											else
											{
												codePage = searchProcessor.SearchInfo.CodePage;
											}

											NativeWrappers.CsRandomStream randomStream = stream.Value as NativeWrappers.CsRandomStream;
											byte[] readed_buffer = new byte[randomStream.Length];
											// The whole stream is read into one buffer of its full
											// length before decoding.
											randomStream.Read(readed_buffer, 0, readed_buffer.Length);
											enc = System.Text.Encoding.GetEncoding(codePage);
											if (enc == null)
											{
												throw new ArgumentException("Bad encoding name : " + codePage);
											}
											text = enc.GetString(readed_buffer);

											// replace unprintable symbols with dots to avoid problems with XML parser
											char[] symbols = text.ToCharArray();
											for (int i = 0; i < symbols.Length; i++)
											{
												// Characters below 0x20 include tab and line breaks,
												// so these become dots as well.
												if (symbols[i] < 0x20)
												{
													symbols[i] = '.';
												}
											}

											text = new string(symbols);
										}
									}
									break;
								default:
									return;
							}
						}

						stream.Dispose();
					}
				}

				// Positions index into the decoded text. If no stream matched, text stays empty
				// and any nonempty range throws into the swallowed catch.
				foreach (var res in urlData.Positions)
				{
					var singleHit = new SingleHit();

					// Example: for 100 characters of text, a match at 10 of length 5,
					// contextBefore 20 and contextAfter 30, the left edge of -10 is clamped to 0.
					// TextBefore is then characters 0 to 9 and FoundText 10 to 14; the 85
					// remaining characters are capped at 30, so TextAfter is 15 to 44.
					int beforeLeft = (int)res.Position - contextBefore;
					int beforeRight = 0;

					if (beforeLeft < 0)
					{
						beforeLeft = 0;
					}

					beforeRight = (int)res.Position - beforeLeft;

					singleHit.TextBefore = text.Substring(beforeLeft, beforeRight);

					singleHit.FoundText = text.Substring((int)res.Position, res.Length);

					int sizeToRight = (text.Length
						- ((int)res.Position + res.Length));

					if (sizeToRight > contextAfter)
					{
						sizeToRight = contextAfter;
					}

					int posAfter = (int)res.Position + res.Length;
					// A match that ends at the last character leaves TextAfter unset.
					if (posAfter < text.Length)
					{
						singleHit.TextAfter = text.Substring(posAfter, sizeToRight);
					}

					hit.SingleHits.Add(singleHit);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				P2CModel.NodesLogic.URLNavigator.ClearObjectsToDispose(objectsToDispose);
			}
		}

		/// <summary>
		/// Turns one search result into a report Result: one Hit per sub-URL, titled with its
		/// position count, type label and name, plus a summary line. Example: sub-URLs with 3 and 2
		/// positions give "5 Hit(s) in 2 Place(s) - " followed by the path.
		/// </summary>
		private void FlushSearchData(SearchResultData data)
		{
			SearchReportClasses.Result resultItem = new SearchReportClasses.Result();

			int hitsCount = 0;
			int placesCount = 0;

			foreach (var suburl in data.SubUrls)
			{
				string type = GetType(suburl);
				string resultName = GetSearchResultName(data, suburl);

				SearchReportClasses.Hit resultHit = new SearchReportClasses.Hit(string.Format("{0} Hit(s) - {1}: {2}", suburl.Positions.Count, type, resultName));

				FillSingleHits(resultHit, suburl);

				resultItem.Hits.Add(resultHit);

				hitsCount += suburl.Positions.Count;
			}

			// "urls" suburls - collectially for 1 url from search result tree
			placesCount = data.SubUrls.Count;

			resultItem.Text = string.Format("{0} Hit(s) in {1} Place(s) - {2}",
				hitsCount, placesCount, data.Path);

			// Folders and registry keys or values get empty links. File-like items are exported by
			// ExportFileByUrl; the link uses the returned name while the text shows the result
			// name. Messages go through ExportMailStorage, which fills the link through the
			// ObjectRef. Chat types use ExportChats for both text and link, and other types keep a
			// null link.
			if (exportFiles)
			{
				switch (data.Type)
				{
					case "FS/Folder":
					case "FAT/Folder":
					case "NTFS/Folder":
					case "EXT/Folder":
					case "NFS/Folder":
					case "Archive/Folder":
					case "Registry/Key":
					case "Registry/Value":
						resultItem.LinkText = resultItem.Link = "";
						break;

					case "FS/File":
					case "FAT/File":
					case "NTFS/File":
					case "EXT/File":
					case "NFS/File":
					case "archive/file":
					case "Storage/Stream":
					case "FilePropertyStorage/Stream":
					case "Registry/Value/Binary":
					case "sqlite/table/binary_item":
						{
							string objectName = ExportFileByUrl(data.Url, data.Path, data.Name, folderPath + "exported_");

							resultItem.LinkText = string.Format("exported_{0}_files\\{1}", caseName, data.Name);
							resultItem.Link = string.Format("exported_{0}_files\\{1}", caseName, objectName);
							break;
						}
					case "NEMX/Message":
					case "NEMX/Message/Embedded":
						{
							string path;
							path = string.Format("{0}\\exported_{1}_messages\\", folderPath, caseName);
							ObjectRef<string> link = new ObjectRef<string>("");
							string linkText = ExportMailStorage(CorrectUrl(data.Url), path, link, exportType);

							resultItem.LinkText = string.Format("exported_{0}_messages\\{1}", caseName, linkText);
							resultItem.Link = string.Format("exported_{0}_messages\\{1}", caseName, link.Value);

							break;
						}
					default:
						if (data.Type.Contains("chat/"))
						{
							resultItem.LinkText = resultItem.Link = ExportChats(data);
						}
						break;
				}

				// Without images, and only when the link text is non-empty, the link text becomes
				// the folder path followed by the link.
				if (resultItem.Link != null && resultItem.LinkText != null && !withImages && resultItem.LinkText.Length > 0)
				{
					resultItem.LinkText = resultItem.Link.Insert(0, folderPath);
				}
			}

			reportKeeper.Results.Add(resultItem);
		}

		/// <summary>
		/// Called by GetResults for each result. The TaskData payload is deserialized, and OLE
		/// stream results have character 5 removed from name and path before being added.
		/// </summary>
		private void SearchResultCallback(Object ob)
		{
			TaskData data = (TaskData)ob;

			SearchResultData resultData = SearchResultData.Deserialize(data.Data);

			if (resultData.Type == "Storage/Stream" ||
				resultData.Type == "FilePropertyStorage/Stream")
			{
				DeleteEnquirySymbolsFromOleResult(resultData);
			}

			FlushSearchData(resultData);
		}


		public override void GenerateReport()
		{
			Model.Case activeCase = null;
			// This call sits outside the try block, so if it fails the finally block does not run
			// and nothing is saved.
			Model.Model.MainModel.GetActiveCaseThrow(out activeCase);
			try
			{
				caseName = NameChecker.FixWinName(investigatorInfo.CaseName);

				// The copy keeps the processor's settings unchanged while the parameter list is
				// rebuilt. The kept parameters are the processor's own objects, so MakeStrDates
				// changes those as well.
				SearchInfo info = DeepCopyUtil<SearchInfo>.DeepCopy(searchProcessor.SearchInfo);
				info.SearchParams.Clear();
				foreach (ISearchParams sParam in searchProcessor.SearchInfo.SearchParams)
				{
					if (usedSearchParamsTypes.Contains(sParam.GetType()))
					{
						info.SearchParams.Add(sParam);
						sParam.MakeStrDates();
					}
				}
				reportKeeper.SearchInfo = info;

				if (searchProcessor.SearchInfo.SearchTypeNative != SearchTypesNativeEnum.HexSearch)
				{
					reportKeeper.DataToSearch = searchProcessor.SearchInfo.SearchString;
				}
				else
				{
					// A hex search shows each byte as two uppercase hex digits followed by a
					// space; bytes 0x4D and 0x5A give "4D 5A ".
					string s = "";
					foreach (Byte b in searchProcessor.SearchInfo.SearchData)
					{
						s += b.ToString("X2");
						s += " ";
					}
					reportKeeper.DataToSearch = s;
				}

				GetImageFromResource("gradient.jpg,document,blank");
				Source source;
				// A mount point becomes a source when a searched path overlaps it. A path that
				// starts with the mount point's path is listed as it is. A searched path that
				// contains the mount point adds "whole evidence" and stops the scan of paths for
				// that mount point.
				foreach (P2CModel.Nodes.Storage.MountPointNode mpNode in activeCase.CaseNode.Nodes)
				{
					source = new Source();
					source.Source = mpNode.Source;
					source.Name = mpNode.Name;

					foreach (String path in searchProcessor.PathsToSearchIn)
					{
						if (path.StartsWith(mpNode.Path))
						{
							source.Paths.Add(path);
						}
						else if (mpNode.Path.StartsWith(path))
						{
							source.Paths.Add("whole evidence");
							break;
						}
					}
					if (source.Paths.Count != 0)
					{
						// The description comes from the first child storage node, looked up under
						// "Reports.EvidenceTypes.". NEMX database and mailbox nodes use their
						// plugin id when it is set; all other nodes use their storage type.
						StorageNode storageNode = (StorageNode)mpNode.Nodes[0];
						if (storageNode is P2CModel.Nodes.Storage.NEMX.NEMX_DatabaseNode ||
							storageNode is P2CModel.Nodes.Storage.NEMX.NEMX_MailboxNode)
						{
							if (storageNode.PluginId != null)
							{
								source.Description = Model.Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + storageNode.PluginId);
							}
							else
							{
								source.Description = Model.Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + storageNode.StorageType);
							}
						}
						else
						{
							source.Description = Model.Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + storageNode.StorageType);
						}

						reportKeeper.Sources.Add(source);
					}
				}

				// Asks for results from 0 up to int.MaxValue; each one goes through
				// SearchResultCallback.
				searchProcessor.GetResults(0, int.MaxValue, new ResultDataDelegate(SearchResultCallback));
			}
			finally
			{
				reportKeeper.DateTime = System.DateTime.Now.ToString();
				reportKeeper.OutPath = folderPath;

				if (includeInfo)
				{
					reportKeeper.InvestigatorInfo = investigatorInfo;
				}

				reportKeeper.Case = activeCase.Path;
				reportKeeper.p2cVersion = p2cVersion;

				SaveReport(reportKeeper);
			}
		}

		/// <summary>
		/// Returns the hit type label from the stream name and storage type. NEMX headers and
		/// bodies get specific labels. Recipient names or addresses are formatted into the To, Cc
		/// or Bcc template, and attachments get their own label. sqlite table rows show the raw
		/// stream name, other cases look up "SearchControl.Results." plus the stream name, and
		/// unmatched text or recipient storages fall back to "Data".
		/// </summary>
		protected string GetType(SearchResultData.SubUrlData suburl)
		{
			switch (suburl.StreamName)
			{
				case "text_file":
					string res = defaultType;
					switch (suburl.StorageType)
					{
						case "NEMX/Header":
							res = strHeader;
							break;
						case "NEMX/Body/Unicode":
							res = strText;
							break;
						case "NEMX/Body/HTML":
							res = strRawHtml;
							break;
					}
					return res;

				case "name":
				case "e-mail_address":
					string streamType = defaultType;
					switch (suburl.StorageType)
					{
						case "NEMX/Recipient/To":
							streamType = string.Format(strTo, Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName));
							break;
						case "NEMX/Recipient/Cc":
							streamType = string.Format(strCc, Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName));
							break;
						case "NEMX/Recipient/Bcc":
							streamType = string.Format(strBcc, Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName));
							break;
						case "chat/skype/history":
							streamType = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName);
							break;
					}
					return streamType;

				case "binary_file":
					string binType = "";
					if (suburl.StorageType == "NEMX/Attachment")
					{
						binType = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results.attachment_binary");
					}
					else
					{
						binType = Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName);
					}
					return binType;

				default:
					if (suburl.StorageType.Contains("sqlite/table_row"))
					{
						return suburl.StreamName;
					}
					else
					{
						return Model.Model.MainModel.ResourceManager.GetHeader("SearchControl.Results." + suburl.StreamName);
					}
			}
		}

		/// <summary>
		/// Writes a result's chat message into "exported_chats" under the report folder as
		/// "nick(timestamp).txt", with both parts made valid for Windows names, and returns the
		/// relative path. Errors are traced, and the path is still returned, ending then in an
		/// empty file name.
		/// </summary>
		protected string ExportChats(SearchResultData data)
		{
			string fileName = "";
			List<IDisposable> objectsToDispose = null;
			NativeWrappers.StorageWrapper storageWrapper = null;
			try
			{
				ObjectRef<URLNavigator.OpenByURLParam> openByURLParam = new ObjectRef<URLNavigator.OpenByURLParam>(null);
				storageWrapper = NodesLogic.URLNavigator.OpenStorageByURL(data.Url, out objectsToDispose, openByURLParam);
				if (storageWrapper != null)
				{
					using (Nodes.Storage.Chat.IChatMessageNode storageNode =
						   P2CModel.Model.Model.MainModel.StorageNodeFactory.CreateNode(
										storageWrapper.StorageType,
										openByURLParam.Value.PluginNode,
										storageWrapper) as Nodes.Storage.Chat.IChatMessageNode)
					{
						// Cleared once the wrapper is handed to the node, so the finally block
						// does not dispose it.
						storageWrapper = null;

						string path = string.Format("{0}\\exported_chats\\", FolderPath);
						if (!Directory.Exists(path))
						{
							Directory.CreateDirectory(path);
						}

						fileName = NameChecker.FixWinName(storageNode.TimeStamp.ToString());
						fileName = string.Format("{0}({1}).txt", NameChecker.FixWinName(storageNode.NickName), fileName);

						StreamWriter writer = File.CreateText(path + fileName);
						using (writer)
						{
							writer.Write(storageNode.MessageText);
						}
					}
				}

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				if (storageWrapper != null)
				{
					storageWrapper.Dispose();
					storageWrapper = null;
				}
				URLNavigator.ClearObjectsToDispose(objectsToDispose);
				objectsToDispose = null;
			}

			return "exported_chats\\" + fileName;
		}

		/// <summary>
		/// Delete enquire symbol from names of file and path for results found in OLE reprezentation
		/// </summary>
		/// <param name="data">Search result data</param>
		private void DeleteEnquirySymbolsFromOleResult(SearchResultData data)
		{
			data.Name = DeleteEnquirySymbolFromName(data.Name);

			data.Path = DeleteEnquirySymbolFromPath(data.Path);
		}

		/// <summary>
		/// Delete enquire symbol from name
		/// </summary>
		/// <param name="name">Name to delete enquire symbol</param>
		/// <returns>
		/// name without enquire symbol
		/// </returns>
		private string DeleteEnquirySymbolFromName(string name)
		{
			// Only a single leading character 5 is removed; an empty name is returned unchanged.
			if (name.Length > 0 && name[0] == enquirySymbolASCIICode)
			{
				name = name.Remove(0, 1);
			}

			return name;
		}

		/// <summary>
		/// Delete enquire symbol from path
		/// </summary>
		/// <param name="path">Path to delete enquire symbol</param>
		/// <returns>
		/// Path without enquire symbol
		/// </returns>
		private string DeleteEnquirySymbolFromPath(string path)
		{
			// Checks the character five past the last "Root", which is the first character of the
			// next segment. In "A/Root/xName", with x being character 5, "Root" is at 2 and index
			// 7 is x, so it is removed, giving "A/Root/Name".
			int indexPrevRoot = path.LastIndexOf("Root");

			if (indexPrevRoot != -1)
			{
				indexPrevRoot += 5;

				if (path.Length > indexPrevRoot &&
					path[indexPrevRoot] == enquirySymbolASCIICode)
				{
					path = path.Remove(indexPrevRoot, 1);
				}
			}

			return path;
		}
	}
}
