using System.Windows.Forms;

namespace RennoVia.Controls
{
	/// <summary>
	/// Menu item of the encoding menu that carries the name of the encoding it stands for.
	/// </summary>
	public class EncodingMenuItem : ToolStripMenuItem
	{
		public string Encoding = "";
	}
}
