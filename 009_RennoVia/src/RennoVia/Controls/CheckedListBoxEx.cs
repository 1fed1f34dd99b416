using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace RennoVia.Controls
{
	/// <summary>
	///    <para>
	///       Отображает набор объектов с указателем типа <see cref='System.Windows.Forms.CheckBox'/>
	///       рядом с каждым из них.
	///    </para>
	/// </summary>
	public class CheckedListBoxEx : System.Windows.Forms.Panel
	{
		private System.Windows.Forms.ItemCheckEventHandler itemCheckHandler;
		private System.ComponentModel.Container components;

		/// <summary>
		///    <para>
		///       Случается при изменении <see cref='System.Windows.Forms.CheckBox.CheckState'/> элемента в <see cref='System.Windows.Forms.CheckedListBox.CheckedListBoxItemCollection'/> .
		///    </para>
		/// </summary>
		public event System.Windows.Forms.ItemCheckEventHandler ItemCheck {
			// Synchronized locks the instance for add and remove, so handlers subscribed or
			// removed from several threads at once are not lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				itemCheckHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				itemCheckHandler -= value;
			}
		}

		/// <summary>
		///    <para>
		///       Получает коллекцию объектов, содержащихся в данный момент в классе 
		///          <see cref='System.Windows.Forms.CheckedListBox'/> .
		///    </para>
		/// </summary>
		public System.Windows.Forms.CheckBox[] Items
		{
			get
			{
				// Each read builds a new array. Reordering or replacing its slots does not change
				// the list, but the CheckBox objects in it are the live controls.
				return (System.Windows.Forms.CheckBox[])items.ToArray(typeof(System.Windows.Forms.CheckBox));
			}
		}

		/// <summary>
		///    <para>
		///       Получает
		/// коллекцию отмеченных
		/// индексов, которые содержались в <see cref='System.Windows.Forms.CheckedListBox.CheckedIndexCollection'/> .
		///    </para>
		/// </summary>
		public int[] CheckedIndices 
		{
			get
			{
				// Rebuilt on every read. Indices follow the order in which Add created the boxes,
				// and the array is empty when nothing is ticked.
				ArrayList checkedItems = new ArrayList();
				for(int i=0;i<items.Count;i++)
				{
					if(((CheckBox)items[i]).Checked)
						checkedItems.Add(i);
				}
				return (int[])checkedItems.ToArray(typeof(int));
			}
		}
		private ArrayList items = new ArrayList();
		/// <summary>
		/// Where the next Add places its box. It starts at (1,0) and moves down 16 px per item, so
		/// the third item sits at (1,32).
		/// </summary>
		private System.Drawing.Point lastLockation  = new System.Drawing.Point(1,0);
		/// <summary>
		///    <para>
		///    Инициализирует новый экземпляр <see cref='System.Windows.Forms.CheckedListBox'/> .
		/// </para>
		/// </summary>
		public CheckedListBoxEx()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		///    Освобождает ресурсы занимаемые данным экземпляром класса 
		///    <see cref='System.Windows.Forms.CheckedListBox'/> .
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScroll=true;
			BackColor = System.Drawing.SystemColors.Window;
			BorderStyle = BorderStyle.Fixed3D;
			components = new System.ComponentModel.Container();
		}
#endregion

		/// <summary>
		///    <para>
		///    Устанавливает
		/// значение, которое показывает, отмечен ли
		/// указанный <see cref='System.Windows.Forms.CheckedListBox'/> в контексте <see cref='System.Windows.Forms.CheckedListBox.CheckedIndexCollection'/> .
		///    </para>
		/// </summary>
		public void SetItemChecked(int index, bool checkState) {
			((CheckBox)items[index]).Checked = checkState;
		}


		/// <summary>
		///    <para>
		///       Рисует <see cref='System.Windows.Forms.CheckedListBox'/>.
		///    </para>
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		#region ICollection Members

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region IList Members
		public object this[int index]
		{
			get
			{
				return items[index];
			}
			set
			{
				items[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
		}

		public void Insert(int index, object value)
		{
		}

		public void Remove(object value)
		{
		}

		public bool Contains(object value)
		{
			return false;
		}

		public void Clear()
		{
			// Reset so that items added after Clear start again at the top, not below the removed
			// ones.
			lastLockation=new Point(1,0);
			items.Clear();
			this.Controls.Clear();
		}

		public int IndexOf(object value)
		{
			return items.IndexOf(value);
		}

		public CheckBox Add(string value)
		{
			CheckBox item = new CheckBox();
			item.Location=lastLockation;
            // The step equals the box height set below, so rows touch without overlap: 0, 16, 32.
            lastLockation = new Point(lastLockation.X, lastLockation.Y + 16);
            item.FlatStyle = System.Windows.Forms.FlatStyle.System;
            item.Height = 16;
			// The width is taken from the panel once, at Add time. Boxes added earlier keep their
			// width if the panel is resized later.
			item.Width=DisplayRectangle.Width-20;
			item.GotFocus+=new EventHandler(checkBox_GotFocus);
			item.CheckedChanged+=new EventHandler(checkBox_CheckedChanged);
			item.LostFocus+=new EventHandler(checkBox_LostFocus);
			item.Text = value;
			// Controls and items must stay in step. Indices reported by ItemCheck and
			// CheckedIndices come from items, not from Controls.
			this.Controls.Add(item);
			items.Add(item);
			return item;
		}

		public bool IsFixedSize
		{
			get {return false;}
		}
		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
		}

		public object SyncRoot
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return null;
		}

		#endregion

		/// <summary>
		/// Focus highlighting is set per box, and LostFocus restores the window colours.
		/// </summary>
		private void checkBox_GotFocus(object sender, EventArgs e)
		{
			((CheckBox)sender).BackColor = SystemColors.Highlight;
			((CheckBox)sender).ForeColor = SystemColors.Window;
		}

		private void checkBox_LostFocus(object sender, EventArgs e)
		{
			((CheckBox)sender).BackColor = SystemColors.Window;
			((CheckBox)sender).ForeColor = SystemColors.WindowText;
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// Gives -1 when the sender is not in items.
			int index = items.IndexOf(sender);
			// The old state is inferred as the opposite of the new one, because the event fires
			// after the box has changed. For example, a new Checked state is reported with an old
			// value of Unchecked.
			CheckState oldValue = CheckState.Unchecked;
			if(((CheckBox)sender).CheckState == CheckState.Unchecked)
				oldValue=CheckState.Checked;
			ItemCheckEventArgs ev = new ItemCheckEventArgs(index, ((CheckBox)sender).CheckState,oldValue);
			if (itemCheckHandler != null)
				itemCheckHandler( sender, ev);
		}
		
	}
}
