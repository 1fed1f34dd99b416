/*
 * Represents one evidence type as a list-view row. It holds a localized title and icon, plus the
 * plugin id, description, source type and enabled flag. For embedded types it also holds a source
 * string, which SourcesSelector returns without prompting. The public constructors supply defaults
 * and pass everything to the private one.
 */
using static CommanderControlLib.Common;

namespace CommanderControlLib.Forms.AddingEvidences
{
	public class TypeListItem:System.Windows.Forms.ListViewItem
	{
		public readonly string description;
		public readonly SourceType sourceType;
		public readonly string source;
		public readonly string pluginId;
		public readonly bool enabled;

		public TypeListItem(string pluginId, string title, string description, string iconName, SourceType sourceType):
			this(pluginId, title, description, iconName, sourceType, true, null)
		{
		}

		public TypeListItem(string pluginId, string title, string description, string iconName, SourceType sourceType, bool enabled):
			this(pluginId, title, description, iconName, sourceType, enabled, null)
		{
		}

		/// <summary>
		/// Overloads that take a source string always use stEmbedded; the others leave source null,
		/// and enabled defaults to true where not given.
		/// </summary>
		public TypeListItem(string pluginId, string title, string description, string iconName, string source):
			this(pluginId, title, description, iconName, SourceType.stEmbedded, true, source)
		{
		}

		public TypeListItem(string pluginId, string title, string description, string iconName, bool enabled, string source):
			this(pluginId, title, description, iconName, SourceType.stEmbedded, enabled, source)
		{
		}

		private TypeListItem(string pluginId, string title, string description, string iconName, 
			SourceType sourceType, bool enabled, string source)
		{
			this.pluginId = pluginId;
			// Text holds the localized header rather than the title key, and SourcesSelector
			// compares against that localized text.
			Text = ResourceManager.GetHeader(title);
			ImageIndex = Common.ImageKeeper.GetIconIndex(iconName);
			this.description = description;
			this.source = source;
			this.sourceType = sourceType;
			this.enabled = enabled;
		}
	}
}
