using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using P2CModel.Tasks.Helpers;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Types;
using P2CModel.Model;
using P2CModel.Utils;

using UtilsLib.Utills;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks.Storage
{
	// <summary>
	// Задача сохранения индексированных результатов
	// </summary>
	public class IndexResultsAcquiringTask : BaseStreamAcquiringTask
	{
		/// <summary>
		/// Resume state. filesAcquired counts items already exported, in traversal order.
		/// listCreatedFolders lets group folders be reused after a restart instead of being
		/// recreated under a new unique name. Only Id and Name are kept for each index result. URL
		/// and paths are fetched again from the case before export.
		/// </summary>
		[Serializable]
    public class IndexResultsAcquiringTaskSerInfo : TaskSerializationInfo
		{
			public string destFolder;
			public List<string> urls = new List<string>();
      public List<IndexResultData> indexResultDatas = new List<IndexResultData>();
      public long filesAcquired;
      public List<string> listCreatedFolders = new List<string>();

			public IndexResultsAcquiringTaskSerInfo() { }
			public IndexResultsAcquiringTaskSerInfo(IndexResultsAcquiringTask task)
				: base(task)
			{
				this.destFolder = task.destFolder;
        foreach (INode node in task.nodesToAcquire)
				{
					urls.Add(node.URL);
				}
        foreach (IndexResultData item in task.indexResultDatas)
        {
          IndexResultData data = new IndexResultData();
            data.Id = item.Id;
            data.Name = item.Name; 
          indexResultDatas.Add(data);
        }
        this.filesAcquired = task.filesAcquired;
        // The list is shared by reference, not copied. Folders created after this snapshot still
        // appear in it.
        this.listCreatedFolders = task.listCreatedFolders;
			}
		}

		//массово применяется в цикле, выносим из циклов
		private static string strAcquiring = Model.Model.MainModel.ResourceManager.GetMessage("StreamAcquiringTask.Acquiring");

    List<IndexResultData> indexResultDatas = new List<IndexResultData>();

    // массив URL выбранных узлов
    protected INodeCollection nodesToAcquire;

		// папка, в которую сохраняются файлы
		private string destFolder;

		private List<IDisposable> objectsToDispose;

		private long filesAcquired = 0;

		private long currentItemForAcquire = 0;

		// Имя текущего сохраняемого файла
		string currentFileName = "";

    // Список создаваемых пользователем директорий
		List<string> listCreatedFolders = new List<string>();

		/// <summary>
		/// Restore path. The nodes are reopened from their stored URLs, and the direct index
		/// results come from the serialized Id/Name pairs.
		/// </summary>
		internal IndexResultsAcquiringTask(IndexResultsAcquiringTaskSerInfo serInfo)
			: base(serInfo)
		{
			this.destFolder = serInfo.destFolder;

			this.nodesToAcquire = new INodeCollection();

			URLNavigator navigator = new URLNavigator();
			foreach (string url in serInfo.urls)
			{
				nodesToAcquire.Add(navigator.OpenURLSync(url));
			}

      
      this.indexResultDatas = serInfo.indexResultDatas;
      this.filesAcquired = serInfo.filesAcquired;
      this.listCreatedFolders = serInfo.listCreatedFolders;

			// Восстанавливаем состояние
			DeserializeState(serInfo);
		}

		// Конструктор
		public IndexResultsAcquiringTask(string folder, INodeCollection indexNodes)
		{
			this.destFolder = folder;

			nodesToAcquire = indexNodes;

			taskInfo.Name = Model.Model.MainModel.ResourceManager.GetHeader("IndexResultsAcquiringTask.Name");

			INode source = null;

			string strHeader = "";
			// Caption source: the parent of the first node when several are chosen, or the node
			// itself when one is chosen. With several parentless nodes, or none, source stays null
			// and source.Name below throws.
			if (indexNodes.Count > 1 && indexNodes[0].Parent != null)
			{
				source = indexNodes[0].Parent;
			}
			else if (indexNodes.Count == 1)
			{
				source = indexNodes[0];
			}

			//надо проверить ноды. если указанны смонтированные и привязанные ноды, то в taskInfo.Source указывать путь до хранилища, а не общую строку "Результаты анализа"
			List<string> parentUrls = new List<string>();
			foreach (INode node1 in indexNodes)
			{
				IndexResultNode resultNode = node1 as IndexResultNode;
				if (resultNode != null)
				{
					parentUrls.Add(NodeUtils.GetMountPointNodeByUrl(resultNode.URLfromDB).URL);
				}
			}


			// The caption shows the storage path only when every index result comes from the same
			// mount point. For example, two results on mount A and one on mount B fall back to the
			// generic header and name.
			bool urlEqual = true;
			//сравниваю парные аварайлы среди всей коллекции
			for (int i = 0; i < parentUrls.Count - 1; i++)
			{
				if (parentUrls[i] != parentUrls[i + 1])
				{
					urlEqual = false;
				}
			}

			string sourceName = source.Name;
			IndexResultNode indexResultNode = source as IndexResultNode;
			if (indexResultNode != null)
			{
				strHeader = Model.Model.MainModel.ResourceManager.GetHeader("IndexResultsAcquiringTask.IndexResultNodeName");

				sourceName = indexResultNode.Name;
			}
			else if ((source is TypesGroupNode) || (source is ReportResultsNode))
			{
				strHeader = Model.Model.MainModel.ResourceManager.GetHeader("IndexResultsAcquiringTask.TypesGroupNodeName");
			}
			else if (source is TypesRootNode)
			{
				strHeader = Model.Model.MainModel.ResourceManager.GetHeader("IndexResultsAcquiringTask.TypesRootNodeName");
			}

			if (urlEqual && parentUrls.Count > 0)
			{
				taskInfo.Source = parentUrls[0];
			}
			else
			{
				taskInfo.Source = String.Format("{0} : {1}", strHeader, sourceName);
			}
			taskInfo.Destination = folder;

			// Direct index-result nodes are moved into indexResultDatas so they are exported first
			// and can be serialized by Id. Only group and root nodes stay in nodesToAcquire.
			INodeCollection newNodesToAcquire = new INodeCollection();
			foreach (var node in nodesToAcquire)
			{
				IndexResultNode indexResNode = node as IndexResultNode;
				if (indexResNode != null)
				{
					indexResultDatas.Add(indexResNode.IndexResult as IndexResultData);
				}
				else
				{
					newNodesToAcquire.Add(node);
				}
			}

			nodesToAcquire = newNodesToAcquire;
		}

		// Осознанное извлечение заданного элемента индексированных результатов в заданную папку
		private bool AcquireIndexResultNode(IndexResultData indexData, string destFolder)
		{
			// Export errors are only traced and still return true. A failed item is therefore
			// skipped, and it is counted in filesAcquired like an acquired one, so a resumed run
			// skips the same items. Only a failed stream copy returns false, and that stops the
			// whole task.
			try
			{
				// следим за тем, чтобы мы не обработали уже извлечённые элементы
				if (currentItemForAcquire != filesAcquired)
				{
					// если это элемент, который уже был извлечён ранее, пропускаем его обработку
					currentItemForAcquire++;
					return true;
				}

        Case userCase = null;
        Model.Model.MainModel.GetActiveCaseThrow(out userCase);
        // The parameters are reloaded from the case DB each time, because serialized data carries
        // only Id and Name.
        userCase.Provider.GetIndexResultParameters(indexData.Id, out indexData.URL, out indexData.Path, out indexData.Thumbnail);

        using ( StorageWrapper indResStorage = URLNavigator.OpenStorageByURL(indexData.URL,out objectsToDispose) )
				{
					//	Создаём файл, куда всё будем извлекать
					string destFilePath = NameChecker.CreateUniqueFileName(
						NameChecker.PathCombine(destFolder, NameChecker.FixWinName(indexData.Name)));

          currentFileName = indexData.Name;

					if (!AcquireStreamFromStorage(indResStorage, "binary_file", ref destFilePath, 0))
					{
						// The partial file is deleted so an interrupted copy leaves no truncated
						// output.
						File.Delete(destFilePath);
						return false;
					}

					// обновляем даты создания, последнего обращения и прочее
          DateTime? fileCreationTime = DateTime.Now;
          DateTime? fileLastAccessTime = DateTime.Now;
					DateTime? fileLastWriteTime = DateTime.Now;
					DateTime? fileLastChangeTime = DateTime.Now;

          ReadDate(indResStorage, "creation_time", ref fileCreationTime);
          ReadDate(indResStorage, "last_access_time", ref fileLastAccessTime);
          ReadDate(indResStorage, "last_modification_time", ref fileLastWriteTime);
          ReadDate(indResStorage, "last_change_time", ref fileLastChangeTime);
					
          //запись md5 должна быть после извлечения самого файла
          if (!NativeUtils.IsP2xPath(destFilePath))
		           WriteFileMD5(destFilePath);

          // The timestamps and the ReadOnly attribute are applied last. Setting ReadOnly first
          // would block writing the MD5, and writing would change the last-write time.
          NativeUtils.SetFileInfo(
						destFilePath,
						fileCreationTime.Value,
             fileLastAccessTime.Value,
            fileLastWriteTime.Value,
            fileLastChangeTime.Value,
						System.IO.FileAttributes.ReadOnly);
           
					// показываем, что мы справились с ещё одним файлом
					currentItemForAcquire++;
					filesAcquired++;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(new Exception("Cannot acquire sorted item with URL = " + indexData.URL, ex));
				currentItemForAcquire++;
				filesAcquired++;
			}
			finally
			{
				URLNavigator.ClearObjectsToDispose(objectsToDispose);
				objectsToDispose = null;
			}
			return true;
		}

		private bool AcquireTypesGroupNode( TypesGroupNode typesGroupNode, string folderPath ) 
		{
			Case userCase = null;
			Model.Model.MainModel.GetActiveCaseThrow(out userCase);

			//создаю директорию только тогда когда есть файлы в группе
			//актуально в маске выделения по количеству файлов (нет нарушения рекурсивной иерархии)
			//создал папку, и даже если файлы не проскачиватся - папка все равно остается 
			string destFolder = "";
			bool isListContainPath = false;
			// On resume a folder recorded earlier is reused, so files go on going into the same
			// directory and are not split into a "name_(1)"-style duplicate. The folder is looked
			// up as it was recorded: joined by PathCombine, with the unique suffix it may have got.
			string folderName = NameChecker.PathCombine(folderPath, typesGroupNode.NameOnly);
			string recordedFolder = listCreatedFolders.Find(f => f == folderName ||
				Regex.IsMatch(f, "^" + Regex.Escape(folderName) + @"_\(\d+\)$", RegexOptions.IgnoreCase));
			if (recordedFolder != null)
			{
				destFolder = recordedFolder;
				isListContainPath = true;
			}
			else
			{
				destFolder = NameChecker.CreateUniqueFileName(folderName);
			}

			//далее естественным образом погружаемся во внутренние группы
			foreach ( INode node in typesGroupNode.Nodes )
			{
				TypesGroupNode childGroupNode = node as TypesGroupNode;
				if ( childGroupNode != null )
				{
					if (!AcquireTypesGroupNode( childGroupNode, destFolder ))
					{
						return false;
					}
				}
			}

			// The directory is created after the child groups have been processed. This keeps the
			// unique name chosen above, which was reserved before the recursion.
			if  ( !isListContainPath )
			{
				Directory.CreateDirectory( destFolder );
				listCreatedFolders.Add( destFolder );
			}

      //на уровне группы извлекаем больше не через дерево, а через индекс из бд.
      List<IndexResultData> ids = userCase.Provider.SelectByGroup(typesGroupNode.Id);
      foreach (var item in ids)
			{
        if (!AcquireIndexResultNode(item, destFolder))
				{
					return false;
				}
			}

			return true;
		}

		private bool AcquireTypesRootNode( TypesRootNode typesRootNode ) 
		{
			// прослойка слоя логического дерева раскладки индексированных результатов
			foreach ( INode node in typesRootNode.Nodes )
			{
				TypesGroupNode childGroupNode = node as TypesGroupNode;
				if ( childGroupNode != null )
				{
					if (!AcquireTypesGroupNode( childGroupNode, destFolder ))
					{
						return false;
					}
				}
			}

			return true;
		}

		protected override void WorkFunc()
		{
      
			// The skip counter starts from zero on each run, so it is compared with the restored
			// filesAcquired in the same traversal order.
			currentItemForAcquire = 0;

			foreach (var indexResultData in indexResultDatas)
        {
          if (!AcquireIndexResultNode(indexResultData, this.destFolder))
					{
            return;
					}
				}

			//---------------------------------
			// Извлечение остального, кроме индексированных результатов
			//---------------------------------
			foreach ( INode node in nodesToAcquire )
			{
				// если это результат индексирования, то перенаправляем извлечение в общую функцию для таких результатов
				// в противном случае проверяем принадлежность к группе логического дерева раскладки
				IndexResultNode indResNode = node as IndexResultNode;
				if ( indResNode != null )
				{
					if (!AcquireIndexResultNode( indResNode.IndexResult, this.destFolder ))
					{
						break;
					}
				}
				else
				{
					TypesGroupNode typesGroupNode = node as TypesGroupNode;
					if ( typesGroupNode != null )
					{
						if (!AcquireTypesGroupNode( typesGroupNode, this.destFolder ))
						{
							break;
						}
					}
					else
					{
						TypesRootNode typesRootNode = node as TypesRootNode;
						if ( typesRootNode != null )
						{
							if (!AcquireTypesRootNode( typesRootNode ))
							{
								break;
							}
						}
					}
				}
			}
      taskInfo.Progress = String.Format("Acquired {0} files", filesAcquired); 
		}
		
		/// <summary>
		/// The size is scaled down by powers of 1000, not 1024, until it is at most 1000, and the
		/// step count selects the unit. For example, 2,500,000 bytes gives 2.50 at level 2. The
		/// progress shows bytes copied so far, not the file size. A fileLength of -1 means the
		/// total is unknown, so the percentage is shown as "??".
		/// </summary>
		protected override void OnStreamAcquiringProgress( long filePos, long fileLength )
		{
			long fileSize = filePos;

			Int32 level = 0;
			float reducedSize = fileSize;
			// привести к размеру, где число заведомо меньше 1 000
			while ( reducedSize > 1000.0 )
			{
				reducedSize /= 1000.0f;
				level++;
			}

			DataSizeType dataSizeType = (DataSizeType)level;

			string IecDataSizeType = Model.Model.MainModel.ResourceManager.GetHeader(dataSizeType.ToString());
			if ( fileLength == -1 )
			{
				taskInfo.Progress = String.Format("{0} - {1}", currentFileName,
					String.Format( strAcquiring, reducedSize.ToString( "###.00" ), "??", IecDataSizeType ));
			}
			else
			{
				int percented = (int)( 100.0 * ( (double)filePos / (double)fileLength ) );

				taskInfo.Progress = String.Format("{0} ({1})", currentFileName, 
					String.Format( strAcquiring, reducedSize.ToString( "###.00" ), percented, IecDataSizeType ));
			}
		}

		#region ITask members

		public override void Dispose()
		{
			base.Dispose();
			indexResultDatas.Clear();
			nodesToAcquire.Clear();
		}

		public override bool IsAgentTask
		{
			get { return false; }
		}

		public override string SessionId
		{
			get { return ""; }
		}

		public override string IconName
		{
			get { return "export"; }
		}

		#region Сериализация/десериализация

		public override string TaskSerializationInfo
		{
			get
			{
				return Serializer<IndexResultsAcquiringTaskSerInfo>.Serialize(
					new IndexResultsAcquiringTaskSerInfo(this));
			}
		}

		internal class IndexResultsAcquiringTaskCreator : ITaskCreator
		{
			public ITask Create(Task taskData)
			{
        IndexResultsAcquiringTaskSerInfo tsi = Serializer<IndexResultsAcquiringTaskSerInfo>.Deserialize(taskData.Value);
				IndexResultsAcquiringTask itask = new IndexResultsAcquiringTask(tsi );
				return itask;
			}
		}

		#endregion

		#endregion //ITask members
	}
}
