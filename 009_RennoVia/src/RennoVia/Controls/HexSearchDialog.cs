using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls
{
	/// <summary>
	/// Asks for the bytes to search, typed in hex. Search takes them and closes the dialog; with no
	/// hex digits typed it stays open. Cancel leaves ClickOk false.
	/// </summary>
	public class HexSearchDialog : Form
	{
		private readonly Search.HexSearchTextBox tbHex = new Search.HexSearchTextBox();
		private byte[] expression = new byte[0];
		private bool clickOk;

		public HexSearchDialog()
		{
			Button btnSearch = new Button { Text = "&Search", Location = new Point(280, 16) };
			Button btnCancel = new Button { Text = "Cancel", Location = new Point(280, 48), DialogResult = DialogResult.Cancel };
			tbHex.Location = new Point(64, 19);
			tbHex.Size = new Size(200, 20);
			btnSearch.Click += new EventHandler(btnSearch_Click);
			Controls.AddRange(new Control[] { new Label { Text = "Fi&nd what:", Location = new Point(0, 23), Size = new Size(56, 16) }, tbHex, btnSearch, btnCancel });
			AcceptButton = btnSearch;
			CancelButton = btnCancel;
			ClientSize = new Size(362, 80);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Hex Search";
			Closing += delegate { tbHex.HideToolTip(); };
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			byte[] dump = tbHex.GetDump();
			if (dump == null || dump.Length == 0)
				return;
			expression = dump;
			clickOk = true;
			Close();
		}

		public byte[] Expression
		{
			get { return expression; }
		}

		public bool ClickOk
		{
			get { return clickOk; }
		}
	}
}
