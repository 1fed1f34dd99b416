/*
 * Lets the user choose an evidence source type from a category tree and a plugin list, then passes
 * the chosen sources to a mounting thread. Loading or refreshing starts a worker thread that reads
 * plugin and drive data from the connection's agent and posts back to the UI thread, where
 * RefillItems rebuilds the tree. Selecting a tree node fills the list, and selecting a list item
 * shows its description and sets whether OK is enabled. The synClosed flag is locked on itself and
 * shared with worker threads, so nothing is posted back once the form starts closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using UtilsLib.Generic;
using P2CModel.NativeWrappers;
using CommanderControlLib.Forms.AddingEvidences;

namespace CommanderControlLib.Forms
{
	public partial class NewEvidenceForm : Form
	{
		/// <summary>
		/// Closed flag shared by reference with the loader thread, SourcesSelector and
		/// MountPointThread; every read and write happens under a lock on this same object.
		/// </summary>
		private readonly ObjectRef<bool> synClosed = new ObjectRef<bool>(false);

		/// <summary>
		/// Agent connection used for loading plugin and drive data, for source selection and for
		/// mounting; it starts as the local connection.
		/// </summary>
		private Connection connection = Common.Model.ConnectionManager.LocalConnection;
		private List<PluginInfo> plugins;
		private List<PluginInfo> forbiddenPlugins;
		private List<LogicalDriveInfo> logicalDrives;
		private List<PhysicalDriveInfo> physicalDrives;

		private Thread mountThread;
		private Thread loadingInfoThread;
		/// <summary>
		/// Maps a plugin name to its info, built from the available plugins and then the forbidden
		/// ones; RefillItems only creates an item for a plugin whose name is in this map.
		/// </summary>
		private Dictionary<string, PluginInfo> pluginsMap = new Dictionary<string, PluginInfo>();

		private SourcesSelector sourcesSelector;
		private TypeListItem separateFolderItem;
		/// <summary>
		/// Index of the last selected tree node, or -1 when none is selected; RefillItems uses it
		/// to select the same node again after a reload.
		/// </summary>
		private int selectedIndex = -1;

		public NewEvidenceForm()
		{
			// Must run first, because the lines below set texts and image lists on controls that
			// it creates.
			InitializeComponent();

			// Import the form icon
			Icon = Common.ImageKeeper.GetIcon("addmountpoint");

			// Set the window text
			Text = Common.ResourceManager.GetHeader("NewEvidenceForm.Title");
			// Set the OK button caption
			buttonOK.Text = Common.ResourceManager.GetHeader("OK");
			// Set the Cancel button caption
			buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
			// Set images list for the listview
			listViewPlugins.SmallImageList = Common.ImageKeeper.SmallIconsList;
			// Set images list for the treeview
			treeViewEvidenceType.ImageList = Common.ImageKeeper.SmallIconsList;
			// Categories form a flat single level, so root lines are hidden.
			treeViewEvidenceType.ShowRootLines = false;

			// Read the strings from resources
			Common.GetHeaderFromResources("NewEvidenceForm.", new Control[] {
				labelCategory,
				labelSourceType,
				buttonRefresh,
			});

			Common.SetCommonFormOptions(this);
		}

		private void NewEvidenceForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Disables the form and starts the background load, so the tree stays empty until
				// the worker posts back.
				UpdateConnection();
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void NewEvidenceForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Notify other threads that the form is already closed
				lock (synClosed)
				{
					// Setting the flag under the lock means a worker thread that takes the lock
					// afterwards will see it and skip its BeginInvoke onto a closing form.
					synClosed.Value = true;
				}

				// Abort raises ThreadAbortException in the loader; its catch swallows it, and its
				// finally block then sees synClosed set and does not post back.
				if (loadingInfoThread != null && loadingInfoThread.IsAlive)
				{
					// Abnormally end the thread
					loadingInfoThread.Abort();
				}

				if (mountThread != null && mountThread.IsAlive)
				{
					// Abnormally end the thread
					mountThread.Abort();
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void treeViewEvidenceType_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// The cast gives null for any node that is not a TypeTreeNode, which clears the
				// remembered index instead of filling the list.
				TypeTreeNode node = treeViewEvidenceType.SelectedNode as TypeTreeNode;
				if (node != null)
				{
					try
					{
						// Disable the ListView updating adding items
						listViewPlugins.BeginUpdate();
						// Items from the previously selected node are removed before this node's
						// items are added.
						listViewPlugins.Items.Clear();

						foreach (TypeListItem item in node.ListItems)
						{
							// The loop leaves OK matching the last item; selecting the first item
							// below lets listViewPlugins_SelectedIndexChanged set it from that
							// item instead.
							buttonOK.Enabled = item.enabled;
							if (!item.enabled)
								item.ForeColor = System.Drawing.SystemColors.GrayText;

							listViewPlugins.Items.Add(item);
						}

						if (listViewPlugins.Items.Count > 0)
						{
							listViewPlugins.Items[0].Selected = true;
							// Refresh is offered only when the first item's source starts with
							// \\.\ , which RefillItems gives to logical drive items; for example a
							// MountPath of X becomes the source \\.\X, so a node listing drives
							// enables Refresh.
							buttonRefresh.Enabled = node.ListItems[0].source != null && node.ListItems[0].source.StartsWith(@"\\.\");
						}
						else
						{
							buttonRefresh.Enabled = false;
						}
					}
					finally
					{
						listViewPlugins.EndUpdate();
					}

					// Remembered so that a reload, through RefillItems, selects the same category
					// again.
					selectedIndex = node.Index;
				}
				else
				{
					selectedIndex = -1;
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void listViewPlugins_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Selection changes also fire when an item is deselected, leaving no selected
				// items; the text box and OK button then keep their last state.
				if (listViewPlugins.SelectedItems.Count > 0)
				{
					TypeListItem typeListItem = listViewPlugins.SelectedItems[0] as TypeListItem;
					if (typeListItem != null)
					{
						textBoxInfo.Text = typeListItem.description;
						textBoxInfo.Enabled = typeListItem.enabled;
						buttonOK.Enabled = typeListItem.enabled;
					}
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void listViewPlugins_DoubleClick(object sender, EventArgs e)
		{
			// Runs the OK handler only when OK is enabled, so double-clicking a disabled, greyed
			// item does nothing.
			if (buttonOK.Enabled)
			{
				buttonOK_Click(sender, e);
			}
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateConnection();
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (listViewPlugins.SelectedItems.Count > 0)
				{
					TypeListItem typeListItem = listViewPlugins.SelectedItems[0] as TypeListItem;
					if (typeListItem != null)
					{
						List<string> resultPathes = new List<string>();
						// A new selector is made for each click and gets the shared closed flag
						// and this form as its owner.
						sourcesSelector = new SourcesSelector(typeListItem, connection, this, synClosed);
						resultPathes = sourcesSelector.GetSources();

						// An empty result leaves the form enabled and starts nothing.
						if (resultPathes.Count != 0)
						{
							// The form stays disabled while the mount runs; the thread is kept in
							// mountThread so FormClosing can abort it.
							Enabled = false;
							MountPointThread mountPointThread = new MountPointThread(resultPathes, typeListItem.sourceType, typeListItem.pluginId, this, connection, synClosed);
							mountThread = mountPointThread.Start();
						}
					}
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void NewEvidenceForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Common.ShowHelp();
		}

		/// <summary>
		/// Public way to reload the drive and plugin data; it does nothing unless Refresh is
		/// enabled, that is unless the selected category's first item has a \\.\ source.
		/// </summary>
		public void ManualRefresh()
		{
			if (buttonRefresh.Enabled)
			{
				buttonRefresh_Click(null, null);
			}
		}

		private void UpdateConnection()
		{
			// The form is re-enabled only by Inv_LoadInfoThreadRun on the UI thread after loading
			// finishes.
			Enabled = false;

			loadingInfoThread = new Thread(new ThreadStart(LoadInfoThreadRun));
			loadingInfoThread.Start();
		}

		/// <summary>
		/// Runs on the worker thread; the fields it sets are read by RefillItems on the UI thread
		/// only after the BeginInvoke in the finally block.
		/// </summary>
		private void LoadInfoThreadRun()
		{
			try
			{
				// Reset first so that if GetAgentInfo throws, the drives stay null and RefillItems
				// builds no drive categories.
				logicalDrives = null;
				physicalDrives = null;

				plugins = connection.AgentInfoProcessor.GetPluginsInfo();
				forbiddenPlugins = Common.Model.ConnectionManager.TrialManager.GetForbiddenPlugins;

				connection.AgentInfoProcessor.GetAgentInfo(out logicalDrives, out physicalDrives);

				// Cleared before rebuilding, so a refresh drops plugins that are no longer
				// reported; Dictionary.Add throws on a repeated name, and the outer catch reports
				// it.
				pluginsMap.Clear();
				if (plugins != null)
				{
					foreach (PluginInfo info in plugins)
					{
						pluginsMap.Add(info.Name, info);
					}
					// Forbidden plugins go into the same map, so they still get list items,
					// showing as disabled whenever their Enabled flag is false.
					foreach (PluginInfo info in forbiddenPlugins)
					{
						pluginsMap.Add(info.Name, info);
					}
				}
			}
			catch (ThreadAbortException)
			{
				// Do nothing
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
			finally
			{
				// Runs on success, failure or abort, so the form is re-enabled unless it has
				// already been closed.
				lock (synClosed)
				{
					if (!synClosed.Value)
					{
						BeginInvoke(new ThreadStart(Inv_LoadInfoThreadRun));
					}
				}
			}
		}

		private void Inv_LoadInfoThreadRun()
		{
			try
			{
				// Checked again on the UI thread because the form may close between the post and
				// this call.
				lock (synClosed)
				{
					if (synClosed.Value)
						return;
				}

				Enabled = true;
				RefillItems();
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		/// <summary>
		/// Uses the plugin id as the title, so the resource key becomes "EvidenceType." plus the
		/// id.
		/// </summary>
		private bool CreateListItem(List<TypeListItem> list, string pluginId, string iconName, SourceType sourceType)
		{
			return CreateListItem(list, pluginId, iconName, sourceType, pluginId);
		}

		/// <summary>
		/// Adds an item only when the plugin is in pluginsMap, using the plugin's own description
		/// and Enabled flag; the return value tells callers whether it was added.
		/// </summary>
		private bool CreateListItem(List<TypeListItem> list, string pluginId, string iconName, SourceType sourceType, string title)
		{
			PluginInfo pluginInfo = null;
			if (pluginsMap.TryGetValue(pluginId, out pluginInfo))
			{
				list.Add(new TypeListItem(pluginId, "EvidenceType." + title, pluginInfo.Description, iconName, sourceType, pluginInfo.Enabled));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same as above, but with a given description, which lets one plugin id appear again under
		/// another title.
		/// </summary>
		private bool CreateListItem(List<TypeListItem> list, string pluginId, string iconName, SourceType sourceType, string title, string description)
		{
			PluginInfo pluginInfo = null;
			if (pluginsMap.TryGetValue(pluginId, out pluginInfo))
			{
				list.Add(new TypeListItem(pluginId, "EvidenceType." + title, description, iconName, sourceType, pluginInfo.Enabled));
				return true;
			}
			return false;
		}

		private void CreateListItemGroup(List<TypeListItem> list, string groupId, string iconName, SourceType sourceType)
		{
			// Inserted at index 0 so the group entry comes first in the list; its title and
			// description come from resources keyed by the group id.
			list.Insert(0, new TypeListItem(groupId, "EvidenceType." + groupId, Common.ResourceManager.GetHeader("EvidenceType." + groupId + ".description"), iconName, sourceType));
		}

		private void RefillItems()
		{
			// The list is cleared along with the tree, so no item from the old tree stays visible.
			listViewPlugins.Items.Clear();
			treeViewEvidenceType.Nodes.Clear();

			TypeTreeNode node = null;
			List<TypeTreeNode> rootNodes = new List<TypeTreeNode>();

			PluginInfo partitionPlugin = null;
			// Checked once per refill; logical drive items other than network drives, and every
			// physical drive item, are enabled only when running as administrator.
			bool isAdmin = UacLauncher.IsRunAsAdmin();

			// Both drive categories exist only when the agent reports partition_plugin.
			if (pluginsMap.TryGetValue("partition_plugin", out partitionPlugin))
			{
				if (logicalDrives != null && logicalDrives.Count > 0)
				{
					node = new TypeTreeNode("EvidenceType.LogicalDrive", "AddEvidence.logicaldrive");
					foreach (LogicalDriveInfo item in logicalDrives)
					{
						// Only fixed, removable and network drives are listed; other drive types
						// are skipped.
						if (item.Type == DriveType.Fixed || item.Type == DriveType.Removable || item.Type == DriveType.Network)
						{
							// For example a removable drive while not running as administrator is
							// disabled and later greyed; a network drive needs only
							// partition_plugin to be enabled.
							node.ListItems.Add(new TypeListItem(null, item.ToString(), item.BuildInfoString(), "logicaldrive", partitionPlugin.Enabled && (isAdmin || item.Type == DriveType.Network), @"\\.\" +item.MountPath));
						}
					}
					// The separate folder entry is appended, and the node added, only when at
					// least one drive passed the filter.
					if (node.ListItems.Count > 0)
					{
						node.ListItems.Add(separateFolderItem = new TypeListItem(null, "EvidenceType.SeparateFolder", Common.ResourceManager.GetHeader("EvidenceType.SeparateFolder.description"), "folder", SourceType.stFolderDrive, partitionPlugin.Enabled));
						rootNodes.Add(node);
					}
				}

				if (physicalDrives != null && physicalDrives.Count > 0)
				{
					node = new TypeTreeNode("EvidenceType.PhysicalDrive", "AddEvidence.physicaldrive");
					foreach (PhysicalDriveInfo item in physicalDrives)
					{
						// Drops the first four characters of the drive's ToString() for the title;
						// the drive's Name becomes the source.
						node.ListItems.Add(new TypeListItem("group:image", item.ToString().Substring(4), item.Info, "physicaldrive", partitionPlugin.Enabled && isAdmin, item.Name));
					}
					rootNodes.Add(node);
				}
			}

			node = new TypeTreeNode("EvidenceType.ImageFile", "AddEvidence.imagefile");
			CreateListItem(node.ListItems, "partition_plugin", "drive-image", SourceType.stFilePath);
			CreateListItem(node.ListItems, "fat_plugin", "partition-image", SourceType.stFilePath);
			CreateListItem(node.ListItems, "ntfs_plugin", "partition-image", SourceType.stFilePath);
			CreateListItem(node.ListItems, "ext_plugin", "partition-image", SourceType.stFilePath);
			CreateListItem(node.ListItems, "hfs_plugin", "partition-image", SourceType.stFilePath);
			CreateListItem(node.ListItems, "fatx_plugin", "xbox", SourceType.stFilePath);
			CreateListItem(node.ListItems, "stfs_plugin", "stfs", SourceType.stFilePath);
			CreateListItem(node.ListItems, "ext4_plugin", "partition-image", SourceType.stFilePath);
			// The group entry and the category are added only when at least one image plugin was
			// found.
			if (node.ListItems.Count > 0)
			{
				CreateListItemGroup(node.ListItems, "group:image", "plugin", SourceType.stFilePath);
				rootNodes.Add(node);
			}

			node = new TypeTreeNode("EvidenceType.EmailDatabase", "AddEvidence.mail");
			CreateListItem(node.ListItems, "aol_import", "AOL", SourceType.stFilePath);
			CreateListItem(node.ListItems, "edb_import", "Exchange", SourceType.stFilePath);
			CreateListItem(node.ListItems, "edb_2013_import", "Exchange", SourceType.stFilePath);
            CreateListItem(node.ListItems, "edb_5.5_import", "Exchange", SourceType.stFilePath);
			CreateListItem(node.ListItems, "gw_import", "Group_Wise", SourceType.stFolderPath);
			// The newer Lotus Notes plugin is tried only when nsf_import is absent, so at most one
			// Lotus Notes entry appears.
			if (!CreateListItem(node.ListItems, "nsf_import", "Lotus_Notes", SourceType.stFilePath))
				CreateListItem(node.ListItems, "nsf_import_new", "Lotus_Notes", SourceType.stFilePath);
			CreateListItem(node.ListItems, "pst_import", "outlookmsg", SourceType.stFilePath);
			// The same pst_import plugin appears a second time under the ost_import title with its
			// own description.
			CreateListItem(node.ListItems, "pst_import", "outlookmsg", SourceType.stFilePath, "ost_import", Common.ResourceManager.GetHeader("EvidenceType.ost_import.description"));
			CreateListItem(node.ListItems, "bat_plugin", "thebat", SourceType.stSelect);
			CreateListItem(node.ListItems, "thunderbird_plugin", "Thunderbird", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "dbx_import", "email", SourceType.stSelect);
			CreateListItem(node.ListItems, "eudora_plugin", "eudora", SourceType.stSelect);
			CreateListItem(node.ListItems, "eml_plugin", "eml_file", SourceType.stSelect);
			CreateListItem(node.ListItems, "emx_plugin", "emx", SourceType.stFilePath);
			CreateListItem(node.ListItems, "emx_plugin", "gmail", SourceType.stFilePath, "gmail_import", Common.ResourceManager.GetHeader("EvidenceType.gmail_import.description"));
			CreateListItem(node.ListItems, "windows_mail_plugin", "winmail", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "maildir_plugin", "mailsent", SourceType.stFolderPath);
			if (node.ListItems.Count > 0)
			{
				CreateListItemGroup(node.ListItems, "group:nemx", "mail", SourceType.stSelect);
				rootNodes.Add(node);
			}

			node = new TypeTreeNode("EvidenceType.ChatDatabase", "AddEvidence.chat");
			CreateListItem(node.ListItems, "yahoo_import", "chat_yahoo", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "skype_import", "chat_skype", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "icq03bImport", "chat_isq2003", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "icq_1999-2003a_import", "chat_isq", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "icq6Import", "chat_isq", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "icq7Import", "chat_isq", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "miranda_import", "chat_miranda", SourceType.stFilePath);
			CreateListItem(node.ListItems, "hello_import", "chat_hello", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "trillian_import", "chat_trillian", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "msnImport", "msn_new", SourceType.stFolderPath);
			if (node.ListItems.Count > 0)
			{
				CreateListItemGroup(node.ListItems, "group:chat", "chat", SourceType.stSelect);
				rootNodes.Add(node);
			}

			// This category and those after it, up to the last one, are added whether or not any
			// of their plugins were found, so they can show an empty list.
			node = new TypeTreeNode("EvidenceType.Registry", "AddEvidence.registry");
			CreateListItem(node.ListItems, "registry_plugin", "registry", SourceType.stFilePath);
			rootNodes.Add(node);

			node = new TypeTreeNode("EvidenceType.IE", "AddEvidence.internet");
			CreateListItem(node.ListItems, "ie_cache_plugin", "internet_explorer", SourceType.stFilePath);
			CreateListItem(node.ListItems, "firefox_plugin", "firefox", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "firefox_plugin", "firefox", SourceType.stFilePath, "firefox_plugin_history", "Add Firefox history evidence");
			CreateListItem(node.ListItems, "chrome_plugin", "chrome", SourceType.stFolderPath);
			rootNodes.Add(node);

			node = new TypeTreeNode("EvidenceType.GameConsoleData", "console-data");
			CreateListItem(node.ListItems, "partition_plugin", "drive-image", SourceType.stFilePath, "GameConsoleDataImageTitle", Common.ResourceManager.GetHeader("EvidenceType.GameConsoleDataImageDescription"));
			CreateListItem(node.ListItems, "fatx_plugin", "xbox", SourceType.stFilePath);
			CreateListItem(node.ListItems, "stfs_plugin", "stfs", SourceType.stFilePath);
			CreateListItem(node.ListItems, "xdbf_plugin", "filestorage", SourceType.stFilePath);
			rootNodes.Add(node);

			node = new TypeTreeNode("EvidenceType.MobileData", "AddEvidence.mobile_data");
			CreateListItem(node.ListItems, "iphone_backup_plugin", "DSCase.Phone_evidence", SourceType.stFolderPath);
			CreateListItem(node.ListItems, "jtag_plugin", "jtag_database", SourceType.stFilePath);
			rootNodes.Add(node);

			node = new TypeTreeNode("EvidenceType.ZenvadorTools", "AddEvidence.zenvador_tools");
			CreateListItem(node.ListItems, "fb_dscase_plugin", "dscase_container", SourceType.stFilePath);
			CreateListItem(node.ListItems, "fb_forensic_storage_plugin", "forensic_container", SourceType.stFilePath);
			rootNodes.Add(node);

			node = new TypeTreeNode("EvidenceType.Other", "AddEvidence.other");
			CreateListItem(node.ListItems, "storage_plugin", "olestorage", SourceType.stFilePath);
			CreateListItem(node.ListItems, "archive_plugin", "archive", SourceType.stFilePath);
			CreateListItem(node.ListItems, "dump_plugin", "text_binary", SourceType.stFilePath);
			CreateListItem(node.ListItems, "test_plugin", "filesystem", SourceType.stFilePath);
			CreateListItem(node.ListItems, "sqlite_plugin", "sqlite_database", SourceType.stFilePath);
			// The autodetect entry is inserted unconditionally, so the node is added even when
			// none of the plugins below are present.
			node.ListItems.Insert(0, new TypeListItem("group:autodetect", "EvidenceType.group:autodetect", Common.ResourceManager.GetHeader("EvidenceType.group:autodetect.description"), "plugin", SourceType.stSelect));
			if (node.ListItems.Count > 0)
			{
				rootNodes.Add(node);
			}

			treeViewEvidenceType.Nodes.AddRange(rootNodes.ToArray());

			// Setting SelectedNode raises AfterSelect, which fills the plugin list for that node.
			if (treeViewEvidenceType.Nodes.Count > 0)
			{
				if (selectedIndex == -1)
					treeViewEvidenceType.SelectedNode = treeViewEvidenceType.Nodes[0];
				else
					treeViewEvidenceType.SelectedNode = treeViewEvidenceType.Nodes[selectedIndex];
			}
		}

		/// <summary>
		/// Tree node for one evidence category that owns the list items shown when it is selected;
		/// its text comes from resources and it shows the same icon whether selected or not.
		/// </summary>
		public class TypeTreeNode : TreeNode
		{
			List<TypeListItem> listItems = new List<TypeListItem>();

			public TypeTreeNode(string title, string iconName)
			{
				Text = Common.ResourceManager.GetHeader(title);
				ImageIndex = SelectedImageIndex = Common.ImageKeeper.GetIconIndex(iconName);
			}

			public List<TypeListItem> ListItems
			{
				get { return listItems; }
			}
		}
	}
}
