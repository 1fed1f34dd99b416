/*
 * Chooses an IDeeperReader for each DataType and runs it. The static constructor registers one
 * reader instance per listed type. ReadDeeperNodes looks up the reader for the given type; for an
 * unlisted type it registers a SimpleDeeperReader on first use, so later calls reuse that
 * instance. The lookup and the read itself both run under a lock on the map, so reads for all data
 * types happen one at a time.
 */
using System.Collections.Generic;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Smart_Analyser.DeeperReading;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public sealed class MainDeeperReader
	{

		/// <summary>
		/// The private constructor prevents instances; all access goes through the static members.
		/// </summary>
		private MainDeeperReader()
		{ }

		static MainDeeperReader()
		{
			deeperReadersMap = new Dictionary<NativeWrappers.DataType, IDeeperReader>();
			HookDataTypesWithDeeperReaders();
		}

		public static INodeCollection ReadDeeperNodes(NativeWrappers.DataType dataType, INode owner, StorageNode storageNode)
		{
			IDeeperReader deeperReader;
			// The lock covers the read call as well as the lookup. This keeps the lazy Add safe
			// from concurrent lookups, but it also means a slow read blocks readers of every other
			// type.
			lock (deeperReadersMap)
			{
				deeperReader = null;
				if (!deeperReadersMap.TryGetValue(dataType, out deeperReader))
				{
					// For example, the first call for an unlisted type adds a SimpleDeeperReader,
					// and the second call finds it in the map.
					deeperReader = new SimpleDeeperReader();
					deeperReadersMap.Add(dataType, deeperReader);
				}
				return deeperReader.ReadDeeperNodes(owner, storageNode);
			}
		}
		/// <summary>
		/// Dictionary.Add throws ArgumentException on a duplicate key, so each type may be
		/// registered only once.
		/// </summary>
		private static void RegisterDeeperReader(NativeWrappers.DataType dataType, IDeeperReader advancedReader)
		{
			deeperReadersMap.Add(dataType, advancedReader);
		}

		/// <summary>
		/// FileDatabase readers expect a file node, FolderDatabase readers a virtual-folder
		/// mounter, and FolderFileDatabase readers accept either. MyDocuments and RecentlyFiles are
		/// given SimpleDeeperReader explicitly, which is the same reader unlisted types receive.
		/// PocoMail uses a FolderDatabase reader but has no plugin id in that reader's map.
		/// </summary>
		private static void HookDataTypesWithDeeperReaders()
		{
			// email clients
			RegisterDeeperReader(NativeWrappers.DataType.Aol, new FileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Eudora, new FolderFileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Exchange, new FileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.GroupWise, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.LotusNotes, new FileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.WinMail, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.OutlookExpress, new FolderFileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Outlook, new FileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.PocoMail, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.TheBat, new FolderFileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Thunderbird, new FolderDatabaseDeeperReader());
			// messengers
			RegisterDeeperReader(NativeWrappers.DataType.Icq1999, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Icq2003, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Icq_6, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Icq_7, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Miranda, new FileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Msn, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Skype, new FolderFileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Trillian, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Yahoo, new FolderDatabaseDeeperReader());
			// browsers
			RegisterDeeperReader(NativeWrappers.DataType.Chrome, new FolderDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.Firefox, new FolderFileDatabaseDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.InternetExplorer, new FileDatabaseDeeperReader());
			// system things
			RegisterDeeperReader(NativeWrappers.DataType.MyDocuments, new SimpleDeeperReader());
			RegisterDeeperReader(NativeWrappers.DataType.RecentlyFiles, new SimpleDeeperReader());
		}

		// Reader map
		private static Dictionary<NativeWrappers.DataType, IDeeperReader> deeperReadersMap;
	}
}
