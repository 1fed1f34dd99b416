using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// Picture on the side of a wizard page: the image fills it as ImageSizeMode says, and the
	/// symbol is drawn over it, centred near the top.
	/// </summary>
	public class Watermark : PictureBox
	{
		private Image symbol;

		public PictureBoxSizeMode ImageSizeMode
		{
			get { return SizeMode; }
			set { SizeMode = value; }
		}

		public Image Symbol
		{
			get { return symbol; }
			set
			{
				symbol = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			if (symbol != null)
				pe.Graphics.DrawImage(symbol, (Width - symbol.Width) / 2, symbol.Height / 2, symbol.Width, symbol.Height);
		}
	}
}
