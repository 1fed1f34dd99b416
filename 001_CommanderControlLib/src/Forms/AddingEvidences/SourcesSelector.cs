/*
 * Turns a chosen evidence-type item into a list of source paths. Embedded items return their
 * stored source directly. Other items ask the user through a file dialog, a folder browser, or a
 * form that first chooses between the two. GetSources picks the browse method from the item's
 * source type and plugin id. The browse methods share the parent form, the connection's per-plugin
 * file filters and Config.LastEvidenceFolder, which each confirmed dialog updates. After each
 * modal dialog the shared synClosed flag is read under a lock, and a browse method returns null
 * instead of a list when that flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using static CommanderControlLib.Common;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;
using P2CTypes;

namespace CommanderControlLib.Forms.AddingEvidences
{
	public class SourcesSelector
	{
		private Connection connection;

		/// <summary>
		/// The synClosed reference is also the object locked on before each read of its value.
		/// </summary>
		public SourcesSelector(TypeListItem item, Connection connection, Form parentForm, ObjectRef<bool> synClosed)
		{
			this.item = item;
			this.connection = connection;
			this.parentForm = parentForm;
			this.synClosed = synClosed;
		}

		private OpenFileDialog CreateFileDialog()
		{
			return new OpenFileDialog()
			{
				InitialDirectory = Config.LastEvidenceFolder,
				Multiselect = true
			};
		}

		/// <summary>
		/// The catch-all entry always goes last, after a "|" separator when a plugin filter exists,
		/// so "Mail (*.pst)|*.pst" becomes "Mail (*.pst)|*.pst|Any files (*.*)|*.*". Cancelling
		/// returns an empty list, not null.
		/// </summary>
		private List<string> MakeFileNamesList(OpenFileDialog openFileDialog, StringBuilder filter)
		{
			if (filter.Length > 0)
				filter.Append("|");
			filter.Append("Any files (*.*)|*.*");
			openFileDialog.Filter = filter.ToString();
			var dialogResult = openFileDialog.ShowDialog(parentForm);
			// The flag is checked only after the modal dialog returns, so its result is discarded
			// if closing was flagged meanwhile.
			lock (synClosed)
			{
				if (synClosed.Value)
					return null;
			}
			if (dialogResult == DialogResult.OK)
			{
				// The remembered folder is the text before the last backslash of the first file,
				// so "C:\Cases\a.e01" stores "C:\Cases". Without a backslash the setting is left
				// unchanged.
				var index = openFileDialog.FileName.LastIndexOf('\\');
				if (index != -1)
					Config.LastEvidenceFolder = openFileDialog.FileName.Substring(0, index);
				return new List<string>(openFileDialog.FileNames);
			}
			return new List<string>();
		}

		private List<string> BrowseFile(string pluginId)
		{
			var openFileDialog = CreateFileDialog();
			var filter = new StringBuilder();
			if (pluginId != null)
			{
				PluginFileFilter pluginFileFilter;
				// A plugin with no registered filter gets only the "Any files" entry.
				if (connection.FileFilters.TryGetValue(pluginId, out pluginFileFilter))
					filter.Append(pluginFileFilter.Filter);
			}
			return MakeFileNamesList(openFileDialog, filter);
		}

		private List<string> BrowseFile(string pluginId, string ostFilter)
		{
			var openFileDialog = CreateFileDialog();
			var filter = new StringBuilder();
			if (pluginId != null)
			{
				PluginFileFilter pluginFileFilter;

				// The given filter text is wrapped directly rather than looked up in the
				// connection's filters. With a null pluginId it is not used at all.
				pluginFileFilter = new PluginFileFilter(pluginId, ostFilter);
				filter.Append(pluginFileFilter.Filter);
			}
			return MakeFileNamesList(openFileDialog, filter);
		}

		private TypeListItem item;
		private Form parentForm;
		private ObjectRef<bool> synClosed;

		/// <summary>
		/// RootFolder is set only when specialFolder has a value. The shown callers always pass
		/// null.
		/// </summary>
		private List<string> BrowseFolder(Environment.SpecialFolder? specialFolder)
		{
			var folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.ShowNewFolderButton = false;
			if (specialFolder != null)
				folderBrowserDialog.RootFolder = specialFolder.Value;
			folderBrowserDialog.SelectedPath = Config.LastEvidenceFolder;
			folderBrowserDialog.Description = ResourceManager.GetMessage("SelectFolderForMount");
			var dialogResult = folderBrowserDialog.ShowDialog(parentForm);
			lock (synClosed)
			{
				if (synClosed.Value)
					return null;
			}
			if (dialogResult == DialogResult.OK)
			{
				Config.LastEvidenceFolder = folderBrowserDialog.SelectedPath;
				return new List<string> { folderBrowserDialog.SelectedPath };
			}
			return new List<string>();
		}

		/// <summary>
		/// A confirmed choice opens a second dialog, which runs its own closed-flag check.
		/// </summary>
		private List<string> BrowseSelect(string pluginId)
		{
			var selectSourceForm = new SelectSourceForm();
			var dialogResult = selectSourceForm.ShowDialog(parentForm);
			lock (synClosed)
			{
				if (synClosed.Value)
					return null;
			}
			if (dialogResult == DialogResult.OK)
			{
				if (selectSourceForm.Source == SelectSourceForm.SourceVariant.File)
					return BrowseFile(pluginId);
				else
					return BrowseFolder(null);
			}
			return new List<string>();
		}

		public List<string> GetSources()
		{
			var result = new List<string>();
			// Embedded items need no dialog; their stored source is the only result.
			if (item.sourceType == SourceType.stEmbedded)
				result.Add(item.source);
			else
			{
				string pluginId = null;
				// Ids with the "group:" prefix are treated as no plugin, so the file dialog offers
				// only "Any files".
				if (item.pluginId != null && !item.pluginId.StartsWith("group:"))
					pluginId = item.pluginId;

				if (item.sourceType == SourceType.stFilePath)
				{
					// The match is on display text, which TypeListItem sets through the same
					// ResourceManager.GetHeader lookup.
					if (item.Text == ResourceManager.GetHeader("EvidenceType.ost_import"))
					{
						string filter = ResourceManager.GetHeader("EvidenceType.ost_import.file_filter");

						result.AddRange(BrowseFile(pluginId, filter));
					} 
					else if(item.Text == ResourceManager.GetHeader("EvidenceType.gmail_import"))
					{
						string filter = ResourceManager.GetHeader("EvidenceType.gmail_import.file_filter");
						
						result.AddRange(BrowseFile(pluginId, filter));
					}
					else
					{
						result.AddRange(BrowseFile(pluginId));
					}
				}
				else if (item.sourceType == SourceType.stFolderPath || item.sourceType == SourceType.stFolderDrive)
					result.AddRange(BrowseFolder(null));
				else if (item.sourceType == SourceType.stSelect)
					result.AddRange(BrowseSelect(pluginId));
			}
			// Source types not handled above leave the list empty.
			return result;
		}
	}
}
