using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	/// <summary>
	/// Lets the user choose which columns a list shows (ticked) and in what order (Up, Down).
	/// Unless the first column may be hidden, the column with index 0 stays ticked.
	/// </summary>
	public class ColumnsForm : Form
	{
		/// <summary>
		/// One column: its index among the list's columns, its title, whether it shows, its width.
		/// </summary>
		public class Column
		{
			public int index;
			public string text;
			public bool visible;
			public int width;

			public Column(int index, string text, bool visible, int width)
			{
				this.index = index;
				this.text = text;
				this.visible = visible;
				this.width = width;
			}

			public override string ToString()
			{
				return text;
			}
		}

		private readonly CheckedListBox list = new CheckedListBox { Location = new Point(8, 8), Size = new Size(200, 220), CheckOnClick = true };
		private readonly bool canHideFirstColumn;

		public ColumnsForm(bool canHideFirstColumn)
		{
			this.canHideFirstColumn = canHideFirstColumn;
			Button up = new Button { Text = "Up", Location = new Point(216, 8) };
			Button down = new Button { Text = "Down", Location = new Point(216, 40) };
			Button ok = new Button { Text = "OK", Location = new Point(216, 172), DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", Location = new Point(216, 204), DialogResult = DialogResult.Cancel };
			up.Click += delegate { Move(-1); };
			down.Click += delegate { Move(1); };
			list.ItemCheck += new ItemCheckEventHandler(list_ItemCheck);
			Controls.AddRange(new Control[] { list, up, down, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(300, 236);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Columns";
		}

		/// <summary>
		/// The columns in the order shown, each visible when ticked.
		/// </summary>
		public Column[] Data
		{
			get
			{
				Column[] data = new Column[list.Items.Count];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = (Column)list.Items[i];
					data[i].visible = list.GetItemChecked(i);
				}
				return data;
			}
			set
			{
				list.Items.Clear();
				foreach (Column column in value)
					list.Items.Add(column, column.visible);
			}
		}

		private void list_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!canHideFirstColumn && ((Column)list.Items[e.Index]).index == 0)
				e.NewValue = CheckState.Checked;
		}

		// Moves the selected column one place up (-1) or down (+1), keeping its tick.
		private void Move(int step)
		{
			int from = list.SelectedIndex, to = from + step;
			if (from < 0 || to < 0 || to >= list.Items.Count)
				return;
			object item = list.Items[from];
			bool visible = list.GetItemChecked(from);
			list.Items.RemoveAt(from);
			list.Items.Insert(to, item);
			list.SetItemChecked(to, visible);
			list.SelectedIndex = to;
		}
	}
}
