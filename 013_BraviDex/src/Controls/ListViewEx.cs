/*
 * Keeps a second column list beside the ListView's own, in which every column has a fixed data
 * index, a position and a visibility flag, and rebuilds the native columns from it.
 * ApplyColumnHeaders reinserts all columns in data order and drops hidden ones.
 * SetNativeColumnOrder then pushes the stored positions to the control. Header drags caught in
 * WndProc are written back into the positions, ConfigString saves and restores the layout as text,
 * and ShowCustomizeDialog edits it through ColumnsForm. Column clicks ask an IComparerHolder for a
 * sorter, and BeginUpdate and EndUpdate suspend drawing in nested pairs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace BraviDex.Controls
{
		public class ListViewEx : ListView
		{
				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, LVCOLUMN lParam);

				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int[] lParam);

				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, out RECT lParam);

				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);

				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, HDHITTESTINFO lParam);

				[DllImport("user32.dll", CharSet = CharSet.Auto)]
				public static extern int GetScrollPos(IntPtr hWnd, int nBar);

				enum ScrollBarType : int
				{
						SB_HORZ = 0,
						SB_VERT = 1,
						SB_CTL = 2,
						SB_BOTH = 3
				}

				private const int WM_SETREDRAW = 0x0b;

				private const int WM_NOTIFY = 0x4e;

				private const int WM_CONTEXTMENU = 0x7b;

				private const int LVM_FIRST = 0x1000;
				private const int LVM_GETHEADER = (LVM_FIRST + 31);
				private const int LVM_SETCOLUMNORDERARRAY = (LVM_FIRST + 58);
				private const int LVM_GETCOLUMNORDERARRAY = (LVM_FIRST + 59);
				private const int LVM_GETCOLUMNW = (LVM_FIRST + 95);
				private const int LVM_SETCOLUMNW = (LVM_FIRST + 96);

				private const int NM_FIRST = 0;
				private const int NM_RELEASEDCAPTURE = (NM_FIRST -16);

				private const int HDN_FIRST = -300;
				private const int HDN_BEGINDRAG = (HDN_FIRST - 10);
				private const int HDN_ENDDRAG = (HDN_FIRST - 11);

				private const int LVCF_FMT = 0x0001;
				private const int LVCF_WIDTH = 0x0002;
				private const int LVCF_TEXT = 0x0004;
				private const int LVCF_SUBITEM = 0x0008;
				private const int LVCF_IMAGE = 0x0010;
				private const int LVCF_ORDER = 0x0020;

				private const int HDM_FIRST = 0x1200;
				private const int HDM_GETITEMRECT = (HDM_FIRST + 7);
				private const int HDM_HITTEST = (HDM_FIRST + 6);
				private const int HHT_ONHEADER = 0x0002;
				private const int HHT_ONDIVIDER = 0x0004;

				/// <summary>
				/// Every column ever added, hidden ones included, in data-index order; after
				/// ApplyColumnHeaders the native Columns holds only the visible ones.
				/// </summary>
				private ColumnHeaderCollectionEx columns;

				private bool canHiseFirstColumn = false;

				/// <summary>
				/// Sequential layout matching the native column record used by LVM_GETCOLUMNW and
				/// LVM_SETCOLUMNW; mask selects which members a call reads or fills.
				/// </summary>
				[StructLayout(LayoutKind.Sequential)]
				public class LVCOLUMN
				{
						public int mask;
						public int fmt;
						public int cx;
						public IntPtr pszText;
						public int cchTextMax;
						public int iSubItem;
						public int iImage;
						public int iOrder;
				}

				public struct RECT
				{
						public int left;
						public int top;
						public int right;
						public int bottom;
						public RECT(int left, int top, int right, int bottom)
						{
								this.left = left;
								this.top = top;
								this.right = right;
								this.bottom = bottom;
						}
						public static RECT FromXYWH(int x, int y, int width, int height)
						{
								return new RECT(x, y, x + width, y + height);
						}
				}

				[StructLayout(LayoutKind.Sequential)]
				private class HDHITTESTINFO
				{
						public HDHITTESTINFO()
						{
								pt_x = 0; pt_y = 0;
								flags = 0; iItem = 0;
						}
						public int pt_x;
						public int pt_y;
						public int flags;
						public int iItem;
				}

				private struct NMHDR
				{
						public IntPtr hwndFrom;
						public IntPtr idFrom;
						public int code;
				}

				/// <summary>
				/// Starts with the same three members as NMHDR, so a notification pointer can first
				/// be read as NMHDR to test its code and then as NMHEADER for the item.
				/// </summary>
				private struct NMHEADER
				{
						public IntPtr hwndFrom;
						public IntPtr idFrom;
						public int code;
						public int iItem;
						public int iButton;
						public IntPtr pitem;
				}

				[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				public  ColumnHeaderCollectionEx ColumnsEx
				{
						get
						{
								return columns;
						}
				}

				/// <summary>
				/// Header column under the pointer at the last context-menu request, or -1 when the
				/// menu was opened from the keyboard or off the header.
				/// </summary>
				private int last_context_menu_header_item = -1;

				private ContextMenu header_context_menu;

				/// <summary>
				/// Data index of the column last sorted on; it is -1 before any click, so the first
				/// click always sorts ascending.
				/// </summary>
				private int last_sorted_column = -1;

				private IComparerHolder comparer_holder;

				public ListViewEx()
				{
						columns = new ColumnHeaderCollectionEx(this);
				}

				public bool CanHideFirstColumn
				{
						get
						{
								return canHiseFirstColumn;
						}
						set
						{
								canHiseFirstColumn = value;
						}
				}

				public int HorScrollPos
				{
						get
						{
								return ListViewEx.GetScrollPos(base.Handle, (int)ScrollBarType.SB_HORZ);
						}
				}

				/// <summary>
				/// Reads a column's subitem number through LVM_GETCOLUMNW; index is the native
				/// column position, and only iSubItem of the filled record is returned.
				/// </summary>
				internal int GetColumnSubItem(int index)
				{
						LVCOLUMN lParam = new LVCOLUMN();
						lParam.mask = LVCF_SUBITEM | LVCF_ORDER | LVCF_WIDTH;
						SendMessage(new HandleRef(this, base.Handle), LVM_GETCOLUMNW, index, lParam);
						return lParam.iSubItem;
				}

				internal void SetColumnSubItem(int index, int subitem)
				{
						LVCOLUMN lParam = new LVCOLUMN();
						lParam.mask = LVCF_SUBITEM;
						lParam.iSubItem = subitem;
						SendMessage(new HandleRef(this, base.Handle), LVM_SETCOLUMNW, index, lParam);
				}

				private IntPtr GetHeaderHandle()
				{
						return SendMessage(new HandleRef(this, base.Handle), LVM_GETHEADER, 0, 0);
				}

				private Rectangle GetHeaderItemRect(int index)
				{
						RECT rt;
						SendMessage(new HandleRef(this, GetHeaderHandle()), HDM_GETITEMRECT, index, out rt);
						return new Rectangle(rt.left, rt.top, rt.right-rt.left, rt.bottom-rt.top);
				}

				/// <summary>
				/// Hit-tests the header control and returns the header item only when the point
				/// lies on an item or on its divider, otherwise -1.
				/// </summary>
				private int GetHeaderItem(int X, int Y)
				{
						HDHITTESTINFO hi = new HDHITTESTINFO();
						hi.pt_x = X;
						hi.pt_y = Y;
						SendMessage(new HandleRef(this, GetHeaderHandle()), HDM_HITTEST, 0, hi);
						return  ( ( hi.flags & (HHT_ONHEADER | HHT_ONDIVIDER) ) > 0 ) ? hi.iItem : -1;
				}

				[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				public int LastContextMenuHeaderItem
				{
						get
						{
								return last_context_menu_header_item;
						}
				}

				public ContextMenu HeaderContextMenu
				{
						get
						{
								return header_context_menu;
						}
						set
						{
								header_context_menu = value;
						}
				}

				[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				public IComparerHolder ComparerHolder
				{
						get
						{
								return comparer_holder;
						}
						set
						{
								comparer_holder = value;
						}
				}

				protected override void OnColumnClick(ColumnClickEventArgs e)
				{
						if(comparer_holder!=null)
						{
								// The sort key is the data index, not the native position, so the
								// same data column is sorted even when hidden columns shift native
								// positions.
								int column_index = ((ColumnHeaderEx)Columns[e.Column]).data_index;
								// A different column starts ascending, and clicking the same
								// column again flips the direction. With column 2 sorted
								// ascending, another click on 2 gives descending, while a click on
								// 4 gives ascending.
								last_sorting_asc = last_sorted_column != column_index || !last_sorting_asc;
								last_sorted_column = column_index;
								// Clearing the sorter first makes the next assignment count as a
								// change even if the holder returns the same comparer object, so
								// the items are sorted again.
								ListViewItemSorter = null;
								ListViewItemSorter = comparer_holder.GetComparer(last_sorted_column, last_sorting_asc);
						}
						base.OnColumnClick(e);
				}

				private bool last_sorting_asc = false;

				/// <summary>
				/// Native left-to-right order given as native column indexes, one entry per native
				/// column; null when there is no handle or the query returns zero.
				/// </summary>
				internal int[] ColumnOrder
				{
						get
						{
								if(Handle == IntPtr.Zero)
										return null;
								int[] order = new int[Columns.Count];
								if(IntPtr.Zero == SendMessage(new HandleRef(this, Handle),
										ListViewEx.LVM_GETCOLUMNORDERARRAY, Columns.Count, order))
										return null;
								return order;
						}
						set
						{
								if(Handle == IntPtr.Zero)
										return;
								// The control expects exactly one entry per native column, so null
								// or wrongly sized arrays are ignored.
								if(value==null|| value.Length != Columns.Count)
										return;
								SendMessage(new HandleRef(this, Handle),
										ListViewEx.LVM_SETCOLUMNORDERARRAY, value.Length, value);
						}
				}

				/// <summary>
				/// Hiding works by removing the column from the control, so any real change
				/// rebuilds every native column.
				/// </summary>
				internal void SetColumnVisible(ColumnHeaderEx column, bool is_visible)
				{
						if(column.is_visible == is_visible)
								return;
						column.is_visible = is_visible;
						ApplyColumnHeaders();
				}

				/// <summary>
				/// Moves column to visible_index and shifts the columns in between by one, so
				/// distinct positions stay distinct. Moving from 3 to 1 raises positions 1 and 2 to
				/// 2 and 3, and moving from 1 to 3 lowers 2 and 3 to 1 and 2. With visual_update
				/// false the native order is left alone, as after a header drag that already shows
				/// it.
				/// </summary>
				internal void SetColumnVisibleIndex(ColumnHeaderEx column, int visible_index, bool visual_update)
				{
						if(visible_index == column.visible_index)
								return;
						if(visible_index >= columns.Count)
								return;
						for(int i=0; i<columns.Count; i++)
						{
								int vi = columns[i].visible_index;
								if(column.visible_index>visible_index)
								{
										if(vi>=visible_index && vi<column.visible_index)
												columns[i].visible_index = vi+1;
								}
								else
								{
										if(vi<=visible_index && vi>column.visible_index)
												columns[i].visible_index = vi-1;
								}
						}
						column.visible_index = visible_index;
						if(visual_update && column.is_visible)
								SetNativeColumnOrder();
				}


				/// <summary>
				/// Turns the stored positions into the array that LVM_SETCOLUMNORDERARRAY expects.
				/// It assumes the native columns are the visible ones in data order, as
				/// ApplyColumnHeaders leaves them. Example: A at position 1, hidden B at 0 and C at
				/// 2 give native indexes A=0 and C=1, and the order [0, 1].
				/// </summary>
				private void SetNativeColumnOrder()
				{
						int[] vi_index = new int[columns.Count];
						int[] data_to_visual_index = new int[columns.Count];
						int visible_index=0;
						for(int i=0; i<columns.Count; i++)
						{
								ColumnHeaderEx column = columns[i];
								// vi_index maps each position to the data index holding it, or -1
								// for a hidden column; positions must be distinct and below Count
								// for every slot to be filled.
								vi_index[column.visible_index] = column.is_visible? i:-1;
								if(column.is_visible)
									data_to_visual_index[i] = visible_index++;
						}
						int[] order = new int[visible_index];
						visible_index = 0;
						for(int i=0; i<columns.Count; i++)
						{
								if(vi_index[i]>=0)
										order[visible_index++] = data_to_visual_index[vi_index[i]];
						}
						ColumnOrder = order;
						Invalidate();
				}

				int drag_index = -1;

				protected override unsafe void WndProc(ref Message m)
				{
						try
						{
						if(m.Msg == WM_NOTIFY)
						{
								NMHDR *nmhdr= (NMHDR*) m.LParam;
								// HDN_ENDDRAG only records which native column was dropped; its
								// new place is read later, on NM_RELEASEDCAPTURE, from the
								// header's order array.
								if(nmhdr->code == HDN_ENDDRAG) 
								{
										NMHEADER *nmheader = (NMHEADER*) m.LParam;
										drag_index = nmheader->iItem;
								}
								else if(nmhdr->code == NM_RELEASEDCAPTURE && drag_index>=0)
								{
										ColumnHeaderEx header = ((ColumnHeaderEx)Columns[drag_index]);
										// visible_left counts the visible columns stored before
										// the dragged one, which is its native place before the
										// drag.
										int visible_left=0;
										for(int i=0; i<columns.Count; i++)
												if(columns[i].visible_index < header.visible_index  && columns[i].is_visible)
														visible_left++;
										int[] order = ColumnOrder;
										for(int i=0; i<order.Length; i++)
										{
												if(order[i] == drag_index)
												{
														// Still in its old place, so nothing moved.
														if(i==visible_left)
																break;
														// The column adopts the stored position of its
														// neighbour on the side it came from: the column now
														// left of it if it moved right, or right of it if it
														// moved left. Dragging from place 1 to 3 adopts the
														// position of the column now at 2, which was at 3.
														// visual_update is false because the header already
														// shows this order.
														SetColumnVisibleIndex(header, ((ColumnHeaderEx)Columns[order[i>visible_left? i-1:i+1]]).VisibleIndex, false);
														break;
												}
										}
										// Reset so that a later capture release with no drag does
										// nothing.
										drag_index = -1;
								}
				}

						if(m.Msg == WM_CONTEXTMENU && header_context_menu!=null)
						{
								last_context_menu_header_item = -1;
								// An lParam of -1 marks a menu opened from the keyboard, with no
								// pointer position, so no header item is looked up and default
								// handling runs.
								if((int)m.LParam != -1)
								{
										// Screen coordinates are packed with a signed 16-bit x in
										// the low word and y in the high word; the casts keep
										// negative coordinates negative.
										Point pnt = PointToClient(new Point((short)(int)m.LParam, (int)m.LParam >> 16 ));
										last_context_menu_header_item = GetHeaderItem(pnt.X, pnt.Y);
										if(last_context_menu_header_item!=-1)
										{
												header_context_menu.Show(this, pnt);
												// Returning here skips the base handler, so the
												// list's own context menu does not also open for a
												// header click.
												return;
										}
								}
						}
						base.WndProc (ref m);
						}
						catch(Exception ex)
						{
								// Any exception raised while handling a message is written to
								// trace output and not rethrown.
								System.Diagnostics.Trace.WriteLine(ex);
						}
				}

				[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				public string ConfigString
				{
						// Gives three numbers per column in data order: visible flag (1 or 0),
						// position and width, space-separated with a leading space. Two columns
						// give " 1 0 80 0 1 120": the first is shown at position 0 with width 80,
						// the second is hidden at position 1 with width 120.
						get
						{
								string str = "";
								for(int i=0; i<columns.Count; i++)
								{
										ColumnHeaderEx column = columns[i];
										str = string.Format("{0} {1} {2} {3}",
												str, column.is_visible? '1':'0', column.visible_index, column.Width);
								}
								return str;
						}
						set
						{
								string[] words = value.Split(' ');
								int n=0;
								// Drops the empty entries left by the leading space or by repeated
								// spaces, compacting the words to the front of the array.
								for(int i=0; i<words.Length; i++)
										if(words[i] != "")
												words[n++] = words[i];
								// Any count other than three numbers per column leaves the layout
								// untouched.
								if(n!=columns.Count*3)
										return;
								int[] width = new int[columns.Count];
								int[] vi = new int[columns.Count];
								bool[] visible = new bool[columns.Count];
								n=0;
								try
								{
										for(int i=0; i<columns.Count; i++)
										{
												visible[i] = int.Parse(words[n++])>0;
												vi[i] = int.Parse(words[n++]);
												// Out-of-range or repeated positions are rejected
												// because SetNativeColumnOrder indexes arrays by
												// them.
												if(vi[i] < 0 || vi[i]>=columns.Count)
														return;
												for(int j=0; j<i; j++)
														if(vi[i]==vi[j])
																return;
												width[i] = int.Parse(words[n++]);
												if(width[i] < 0)
														return;
										}
								}
						catch(FormatException)
						{
								return;
						}
								// Reached only after every triple has parsed and passed its
								// checks, so a bad string changes nothing.
								Columns.Clear();
								for(int i=0; i<columns.Count; i++)
								{
										ColumnHeaderEx column = columns[i];
										column.is_visible = visible[i];
										column.visible_index = vi[i];
										column.Width = width[i];
								}
								ApplyColumnHeaders();
						}
				}
		
				public void ApplyColumnHeaders()
				{
						// Inserting every column in data order and then removing the hidden ones
						// leaves native indexes following data order among the visible columns,
						// which SetNativeColumnOrder relies on.
						Columns.Clear();
						for(int i=0; i<columns.Count; i++)
								Columns.Insert(i, columns[i]);
						for(int i=0; i<columns.Count; i++)
						{
								ColumnHeaderEx header = columns[i];
								if(!header.is_visible)
								{
										// The width is read before removal and set back
										// afterwards, so a hidden column keeps it for when it is
										// shown again.
										int width = header.Width;
										Columns.Remove(header);
										header.Width = width;
								}
						}
						SetNativeColumnOrder();
				}

				public void ShowCustomizeDialog()
				{
						// ColumnsForm receives the columns ordered by position. The order of the
						// returned array becomes the new positions, and each entry's index names
						// its column by data index.
						ColumnsForm form = new ColumnsForm(canHiseFirstColumn);
						ColumnsForm.Column[] cc = new ColumnsForm.Column[columns.Count];
						for(int i=0; i<columns.Count; i++)
						{
								ColumnHeaderEx column = columns[i];
								cc[column.visible_index] = new ColumnsForm.Column(i, column.Text, column.is_visible, column.Width);
						}

						form.Data = cc;
						DialogResult res = form.ShowDialog(this);
						if(res != DialogResult.OK)
								return;
						cc = form.Data;

						Columns.Clear();
						for(int i=0; i<cc.Length; i++)
						{
								ColumnsForm.Column c = cc[i];
								ColumnHeaderEx column = columns[c.index];
								column.is_visible = c.visible;
								column.visible_index = i;
								column.Width = c.width;
						}
						ApplyColumnHeaders();
				}

				private void SetRedraw(bool value)
				{
						// Suspends or resumes painting of the list, and in details view with a
						// visible header also of the header control; any nonzero wParam turns
						// redraw on.
						SendMessage(new HandleRef(this, this.Handle), WM_SETREDRAW, value ? -1 : 0, 0);
						if(View == View.Details && HeaderStyle != ColumnHeaderStyle.None)
						{
								SendMessage(new HandleRef(this, GetHeaderHandle()), WM_SETREDRAW, value ? -1 : 0, 0);
						}
				}

				private int update_count=0;

				/// <summary>
				/// Calls nest: only the first BeginUpdate stops drawing, and only the matching last
				/// EndUpdate restores it and repaints. An EndUpdate with no open BeginUpdate is
				/// ignored.
				/// </summary>
				public void BeginUpdate()
				{
						update_count++;
						if(update_count>1)
								return;
						SetRedraw(false);
				}

				public void EndUpdate()
				{
						if(update_count==0)
								return;
						update_count--;
						if(update_count!=0)
								return;
						SetRedraw(true);
						Invalidate();
				}

				/// <summary>
				/// Supplies the sorter for a column, given its data index and the sort direction.
				/// </summary>
				public interface IComparerHolder
				{
						IComparer GetComparer(int column, bool asc);
				}
		}

		/// <summary>
		/// Owns the full column list of one ListViewEx and keeps the native Columns in step when
		/// columns are added, removed or cleared.
		/// </summary>
		public class ColumnHeaderCollectionEx
		{
				public ColumnHeaderEx this[int index]
				{
						get
						{
								return (ColumnHeaderEx)data[index];
						}
				}

				ListViewEx owner;

				ArrayList data = new ArrayList();

				public ColumnHeaderCollectionEx(ListViewEx owner)
				{
						this.owner = owner;
				}

				public int Add(string str, int width, HorizontalAlignment textAlign)
				{
						return Add(new ColumnHeaderEx(str, width, textAlign));
				}

				public void AddRange(ColumnHeader[] values)
				{
						for(int i=0; i<values.Length; i++)
								Add(new ColumnHeaderEx(values[i]));
				}

				/// <summary>
				/// Appends the column to both lists as visible, with the next data index and the
				/// next position; the result is its data index, e.g. 2 for the third column.
				/// </summary>
				public int Add(ColumnHeaderEx column)
				{
						owner.Columns.Add(column);
						column.data_index = data.Count;
						column.visible_index = data.Count;
						column.is_visible = true;
						column.owner = owner;
						data.Add(column);
						return column.data_index;
				}

				public void RemoveAt(int index)
				{
						Remove(this[index]);
				}

				/// <summary>
				/// Closes the gaps left by the removed column: data indexes and positions above its
				/// own drop by one, so with three columns, removing data index 1 turns 2 into 1.
				/// </summary>
				public void Remove(ColumnHeaderEx column)
				{
						owner.Columns.Remove(column);
						data.Remove(column);
						int data_index = column.data_index;
						int visible_index = column.visible_index;
						for(int i=0; i<data.Count; i++)
						{
								ColumnHeaderEx c = (ColumnHeaderEx) data[i];
								if(c.data_index > data_index)
										c.data_index--;
								if(c.visible_index > visible_index)
										c.visible_index--;
						}
				}

				public int Count
				{
						get
						{
								return data.Count;
						}
				}

				public void Clear()
				{
						owner.Columns.Clear();
						data.Clear();
				}


				public int IndexOf(ColumnHeaderEx header)
				{
						int ret = -1;
						for(int i=0; i<data.Count; i++)
						{
								if(data[i] == header)
								{
										ret = i;
										break;
								}
						}
						return ret;
				}
		}

		/// <summary>
		/// Orders column headers by ascending stored position.
		/// </summary>
		public class VisibilityComparer : IComparer
		{
				public int Compare(object x, object y)
				{
						ColumnHeaderEx cx = (ColumnHeaderEx) x;
						ColumnHeaderEx cy = (ColumnHeaderEx) y;
						return cx.VisibleIndex - cy.VisibleIndex;
				}
		}

		/// <summary>
		/// Column header carrying the data index, position and visibility used by ListViewEx; the
		/// Visible and VisibleIndex setters go through owner, which is set only when the column is
		/// added to ColumnsEx.
		/// </summary>
		public class ColumnHeaderEx : ColumnHeader
		{
				public ColumnHeaderEx() : this("", 0, HorizontalAlignment.Left)
				{
				}

				public ColumnHeaderEx(ColumnHeader column) : this(column.Text, column.Width, column.TextAlign)
				{
				}

				internal bool is_visible = true;

				/// <summary>
				/// Stays -1 until the column is added through ColumnHeaderCollectionEx.Add.
				/// </summary>
				internal int visible_index = -1;

				internal int data_index = -1;

				public ColumnHeaderEx(string str, int width, HorizontalAlignment textAlign)
				{
						Text = str;
						Width = width;
						TextAlign = textAlign;
				}

				public int IndexEx
				{
						get
						{
								return data_index;
						}
				}

				internal ListViewEx owner;

				public bool Visible
				{
						get
						{
								return is_visible;
						}
						set
						{
								owner.SetColumnVisible(this, value);
						}
				}

				public int VisibleIndex
				{
						get
						{
								return visible_index;
						}
						set
						{
								owner.SetColumnVisibleIndex(this, value, true);
						}
				}

		}
}
