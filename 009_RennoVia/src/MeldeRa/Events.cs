/*
 * Event-argument classes for grid events. They carry scroll positions, a row or column index, one
 * cell or an array of cells, and a new value under validation that a handler can cancel or
 * replace.
 */
using System;
using System.ComponentModel;

namespace MeldeRa
{
	public class ScrollPositionChangedEventArgs: EventArgs
	{
		private Int32 m_NewValue;
		private Int32 m_OldValue;

		public Int32 NewValue
		{
			get{return m_NewValue;}
		}
		public Int32 OldValue
		{
			get{return m_OldValue;}
		}
		public Int32 Delta
		{
			// Old minus new, so scrolling from 10 to 13 gives a Delta of -3.
			get{return m_OldValue - m_NewValue ;}
		}

		public ScrollPositionChangedEventArgs( Int32 p_NewValue, Int32 p_OldValue )
		{
			m_NewValue = p_NewValue;
			m_OldValue = p_OldValue;
		}
	}




	public class RowEventArgs: EventArgs
	{
		protected Int32 m_Row;

		/* Property */
		public Int32 Row
		{
			get{return m_Row;}
			set{m_Row = value;}
		}

		public RowEventArgs( Int32 p_Row )
		{
			m_Row = p_Row;
		}
	}

	public class ColumnEventArgs: EventArgs
	{
		protected Int32 m_Column;

		/* Property */
		public Int32 Column
		{
			get{return m_Column;}
			set{m_Column = value;}
		}

		public ColumnEventArgs( Int32 p_Column )
		{
			m_Column = p_Column;
		}
	}

	public class ValidatingEventArgs: CancelEventArgs
    {
        private object m_NewValue;

        /// <summary>
        /// base(false) starts the event uncancelled. A handler sets Cancel to reject the value, and
        /// because NewValue has a setter it can also substitute a different value.
        /// </summary>
        public ValidatingEventArgs(object p_NewValue)
            : base(false)
        {
            m_NewValue = p_NewValue;
        }

        public object NewValue
        {
            get{return m_NewValue;}
            set{m_NewValue = value;}
        }
    }

    /// <summary>
    /// Adds the cell whose value is being validated to the cancelable new-value arguments.
    /// </summary>
    public class ValidatingCellEventArgs: ValidatingEventArgs
    {
        private Cell m_Cell;

        public ValidatingCellEventArgs(Cell p_Cell, 
            object p_NewValue)
            : base(p_NewValue)
        {
            m_Cell = p_Cell;
        }

        public Cell Cell
        {
            get{return m_Cell;}
        }
    }



	/// <summary>
	/// Row, column and cell arguments expose setters, so a handler can change the value that the
	/// raising code reads back afterwards.
	/// </summary>
	public class CellEventArgs: EventArgs
	{
		protected Cell m_Cell;

		public CellEventArgs( Cell p_Cell )
		{
			m_Cell = p_Cell;
		}

		public Cell Cell
		{
			get{return m_Cell;}
			set{m_Cell = value;}
		}
	}

	public class CellArrayEventArgs: EventArgs
	{
		protected Cell[] m_Cell;

		public CellArrayEventArgs( Cell[] p_Cell )
		{
			m_Cell = p_Cell;
		}

		public Cell[] Cells
		{
			get{return m_Cell;}
			set{m_Cell = value;}
		}
	}

}
