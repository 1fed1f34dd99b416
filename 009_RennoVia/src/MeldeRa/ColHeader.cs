/*
 * A grid column-header cell that sorts the grid's rows by its own column when clicked and shows an
 * up or down arrow for the current direction. The click handler picks the direction from the
 * stored sort mode and calls SortColumn. SortColumn asks the grid to sort the rows in RangeToSort
 * by this cell's column, records the new mode and arrow, and then removes the arrow from every
 * other ColHeader inside the header range so only one header shows one. Mouse down and up switch
 * the border between inset and raised to look pressed. Both constructors go through Init, which
 * wires these handlers and sets the defaults.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeRa
{
	public class ColHeader:CellHeader
	{
		#region private variable

		private Boolean m_bEnableSort;

		private Image	m_ImageUp;
		private Image	m_ImageDown;

		IRange        	m_RangeToSort;

		IRange          m_HeaderRange;

		private GridSortMode	m_SortMode;

		#endregion

		#region public method

		public ColHeader( Object p_Value , Boolean p_bEnableSort, 
			IRange p_RangeToSort, IRange p_HeaderRange ):base( p_Value )
		{
			this.Init( p_bEnableSort, p_RangeToSort, p_HeaderRange );
		}

		public ColHeader( Object p_Value ):base( p_Value)
		{
			// Defaults: sorting on, rows to sort are the whole grid except fixed rows, and the
			// header range is the fixed rows.
			this.Init( true, new RangeFullGridNoFixedRows(),new RangeFixedRows() );
		}

		private void Init( Boolean p_bEnableSort, IRange p_RangeToSort, IRange p_HeaderRange )
		{
			m_bEnableSort = p_bEnableSort;
			m_RangeToSort = p_RangeToSort;
			m_HeaderRange = p_HeaderRange;



			this.MouseDown += new MouseEventHandler( Cell_MouseDown );
			this.MouseUp += new MouseEventHandler( Cell_MouseUp );
			this.Click += new System.EventHandler( this.Cell_Click );
			this.FocusBorder = new CellBorder( new Border( Color.White, 0 ) );
			m_ImageDown	= GridImage.SortDown;
			m_ImageUp	= GridImage.SortUp;
			// Starting with no mode and no image means the first click sorts ascending.
			m_SortMode	= GridSortMode.None;
			this.Image	= null;
			this.ImageStretch = false;
			this.ImageAlignment = ContentAlignment.MiddleRight;
			this.ResizeMode = CellResizeMode.Width;
		}

		//---------------------------------------
		public Boolean EnableSort
		{
			get{ return m_bEnableSort; }
			set{ m_bEnableSort = value; }
		}
		//---------------------------------------
		public IRange RangeToSort
		{
			get{return m_RangeToSort;}
			set{m_RangeToSort = value;}
		}
		//---------------------------------------

		public IRange RangeHeader
		{
			get{return m_HeaderRange;}
			set{m_HeaderRange = value;}
		}
		//---------------------------------------
		public void SortColumn( Boolean p_bAscending , IComparer p_Comparer )
		{
			if ( this.Grid == null )
				return;
			// Nothing is sorted when there is no row below this header or no non-fixed column. For
			// example, a header on row 0 of a one-row grid gives Rows 1 <= Row + 1, so it returns.
			if ( this.Grid.Rows <= this.Row + 1 || this.Grid.Cols <=this.Grid.FixedCols )
				return;
				
			this.Grid.SortRangeRows( m_RangeToSort , this.Col , p_bAscending, p_Comparer );

			if ( p_bAscending )
			{
				m_SortMode = GridSortMode.Ascending;
				this.Image	= m_ImageUp;
			}
			else
			{
				m_SortMode = GridSortMode.Descending;
				this.Image	= m_ImageDown;
			}

			// Only the images of the other headers are cleared. Their m_SortMode is left as it
			// was, so their next click still takes its direction from it.
			if ( m_HeaderRange != null )
			{
				/* delete any other thing from header ranges */

				GridRange range = m_HeaderRange.GetRange( this.Grid );
				
				for ( Int32 r = range.StartRow; r <= range.EndRow; r++ )
					for ( Int32 c = range.StartCol; c <= range.EndCol; c++ )
						if ( this.Grid[r,c] != this )
							if ( this.Grid[r,c] != null && 
								this.Grid[r,c] is ColHeader )
								this.Grid[r,c].Image = null;
			}

			
		}

		#endregion

		#region handlers

		private void Cell_Click(object sender, EventArgs e)
		{
			if( this.EnableSort ) 
			{
				// Ascending flips to descending. None and Descending both go to ascending.
				if( m_SortMode == GridSortMode.Ascending )
					SortColumn( false, null );
				else
					SortColumn( true, null );
			}
		}

		private void Cell_MouseDown(object sender, MouseEventArgs e)
		{
			this.BorderStyle = CommonBorderStyle.Inset;
		}

		private void Cell_MouseUp(object sender, MouseEventArgs e)
		{
			this.BorderStyle = CommonBorderStyle.Raised;
		}
		#endregion
	}
}
