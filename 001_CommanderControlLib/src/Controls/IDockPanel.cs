using System.Drawing;

namespace CommanderControlLib.Controls
{
	/// <summary>
	/// PanelId is meant to tell panels apart; NotAvailableImage is the image used when the panel is
	/// not available.
	/// </summary>
	public interface IDockPanel
	{
		/// <summary>
		/// uniq id of dockpanel
		/// </summary>
		string PanelId { get; }

		/// <summary>
		/// caption
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// image
		/// </summary>
		Image Image { get; }

		/// <summary>
		/// grayd image
		/// </summary>
		Image NotAvailableImage { get; }
	}
}
