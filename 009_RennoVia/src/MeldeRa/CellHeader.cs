using System;
using System.Windows.Forms;
using System.Drawing;

namespace MeldeRa
{
	/// <summary>
	/// Represents input column/row captions, i.e. "Header" cells
	/// </summary>
	public class CellHeader : Cell
	{
		#region private fields
		private CommonBorderStyle m_BorderStyle;
		private Color m_HeaderShadowColor = Color.FromKnownColor(KnownColor.ControlDark);
		private Color m_HeaderLightColor = Color.FromKnownColor(KnownColor.ControlLight);

		private CellResizeMode m_ResizeMode = CellResizeMode.Both;

		private bool m_bIsHorResizing;
		private int m_iInitialHorPos;

		private bool m_bIsVerResizing;
		private int m_iInitialVerPos;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CellHeader"/> class.
		/// </summary>
		/// <param name="p_Value">Value.</param>
		public CellHeader(object p_Value): base(p_Value)
		{
            BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
            // Goes through the property so the border is formatted now, using the colour fields
            // already set by their initializers.
            BorderStyle = MeldeRa.CommonBorderStyle.Raised;
		}

		public CellHeader(): base()
		{
            BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
            BorderStyle = MeldeRa.CommonBorderStyle.Raised;
		}

		/// <summary>
		/// Gets or sets the style of the border.
		/// </summary>
		/// <value>The border style.</value>
		public CommonBorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle = value;
				// The border takes the colours current at this moment; changing HeaderShadowColor
				// or HeaderLightColor later has no effect until BorderStyle is set again.
				FormatBorder(this, m_BorderStyle, 1f,  this.HeaderShadowColor, this.HeaderLightColor);
			}
		}


		/// <summary>
		/// Gets or sets the color of the header shadow.
		/// </summary>
		/// <value>The color of the header shadow.</value>
		public Color HeaderShadowColor
		{
			get
			{
				return m_HeaderShadowColor;
			}
			set
			{
				m_HeaderShadowColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the header light.
		/// </summary>
		/// <value>The color of the header light.</value>
		public Color HeaderLightColor
		{
			get
			{
				return m_HeaderLightColor;
			}
			set
			{
				m_HeaderLightColor = value;
			}
		}


		/// <summary>
		/// Specifies whether cell can be resized.
		/// </summary>
		public CellResizeMode ResizeMode
		{
			get
			{				
				return m_ResizeMode;
			}
			set
			{
				m_ResizeMode = value;
			}
		}


		#region overloads- call 'underscores' of the base class (the base class methods are 'overloadable'
		/// <summary>
		/// Called when the mouse moves over the cell.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		public override void InvokeMouseMove(MouseEventArgs e)
		{
			base.InvokeMouseMove(e);

			// InvokeMouseDown sets at most one resize flag, and InvokeMouseUp clears both.
			if (m_bIsHorResizing)
			{
				if (Grid != null)
				{
					// Width grows by the mouse movement since the last applied step. Example:
					// width 80, anchor X 100, mouse at 110 gives 90 and the anchor moves to 110.
					int iWidth = Grid.GetColWidth(this.Col) + (e.X - this.m_iInitialHorPos );
					// A result of zero or less is dropped and the anchor kept, so the column stays
					// at its last positive width until the mouse comes back.
					if( iWidth > 0)
					{
						Grid.SetColWidth(this.Col, iWidth);
						m_iInitialHorPos = e.X;
					}
				}
			}
			else if (m_bIsVerResizing)
			{
				if (Grid != null)
				{
					int iHeight = Grid.GetRowHeight(this.Row) + (e.Y - this.m_iInitialVerPos );
					if( iHeight > 0)
					{
						Grid.SetRowHeight(this.Row, iHeight);
						m_iInitialVerPos = e.Y;
					}
				}
			}
			else
			{
				// Width is tested first, so in the bottom-right corner the width resize wins, as
				// it does in InvokeMouseDown. The cursor is only set when none is set.
				if (IsInResizeHorRegion(new Point(e.X, e.Y))
					&& (ResizeMode & CellResizeMode.Width) == CellResizeMode.Width)
				{
					if (this.Cursor == null)
						this.Cursor = Cursors.VSplit;
				}
				else if (IsInResizeVerRegion(new Point(e.X, e.Y))
					&& (ResizeMode & CellResizeMode.Height) == CellResizeMode.Height)
				{
					if (this.Cursor == null)
						this.Cursor = Cursors.HSplit;
				}
				else
				{
					if (this.Cursor != null)
						this.Cursor = null;
				}
			}
		}


		/// <summary>
		/// Called when mouse leaves cell.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		public override void InvokeMouseLeave(EventArgs e)
		{
			base.InvokeMouseLeave(e);

			// The cursor is cleared only if some resize direction is allowed.
			if ((ResizeMode & CellResizeMode.Width) == CellResizeMode.Width 
					|| (ResizeMode & CellResizeMode.Height) == CellResizeMode.Height)
			{
				Cursor = null;
			}
		}

		
		/// <summary>
		/// Called when mouse button is down.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		public override void InvokeMouseDown(MouseEventArgs e)
		{
			if ((ResizeMode & CellResizeMode.Width) == CellResizeMode.Width && IsInResizeHorRegion(new Point(e.X, e.Y)))
			{
				m_bIsHorResizing = true;
				m_iInitialHorPos = e.X;
			}
			else if ((ResizeMode & CellResizeMode.Height) == CellResizeMode.Height && IsInResizeVerRegion(new Point(e.X, e.Y)))
			{
				m_bIsVerResizing = true;
				m_iInitialVerPos = e.Y;
			}
			else
			{
				// The base class sees the press only when no resize starts.
				base.InvokeMouseDown (e);
			}
		}

		/// <summary>
		/// Called when mouse button is up.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		public override void InvokeMouseUp(MouseEventArgs e)
		{
			base.InvokeMouseUp (e);
			m_bIsHorResizing = false;
			m_bIsVerResizing = false;
		}


		/// <summary>
		/// Called when cell receives double-click.
		/// </summary>
		public override void InvokeDoubleClick()
		{
			// The regions are tested against DisplayRectangle, so the mouse is taken in grid
			// client coordinates. Unlike InvokeMouseDown, ResizeMode is not checked here.
			Point ptClient = this.Grid.PointToClient(Control.MousePosition);
			if(IsInResizeHorRegion(ptClient)
					|| IsInResizeVerRegion(ptClient))
			{
				OnResizeRegionDoubleClick(EventArgs.Empty);
			}
			else
				base.InvokeDoubleClick ();
		}


		/// <summary>
		/// Called when cell is clicked.
		/// </summary>
		public override void InvokeClick()
		{
			Point ptClient = this.Grid.PointToClient(Control.MousePosition);
			if(IsInResizeHorRegion(ptClient)
				|| IsInResizeVerRegion(ptClient))
			{
				OnResizeRegionClick(EventArgs.Empty);
			}
			else
				base.InvokeClick ();
		}
		#endregion


		#region delegates
		/// <summary>
		/// Occurs when mouse is over the resize region and it is clicked
		/// </summary>
		public event EventHandler ResizeRegionClick;
		/// <summary>
		/// Called when mouse is over the resize region and it is clicked
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected virtual void OnResizeRegionClick(EventArgs e)
		{
			if( ResizeRegionClick != null)
			{
				ResizeRegionClick(this, e);
			}
		}

		/// <summary>
		/// Occurs when mouse is over the resize region and it is double-clicked
		/// </summary>
		public event EventHandler ResizeRegionDoubleClick;
		/// <summary>
		/// Called when mouse is over the resize region and it is double-clicked
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected virtual void OnResizeRegionDoubleClick(EventArgs e)
		{
			if( ResizeRegionDoubleClick != null)
			{
				ResizeRegionDoubleClick(this, e);
			}

			// Position is read again after the handlers have run.
			Point ptClient = this.Grid.PointToClient(Control.MousePosition);
			if (IsInResizeHorRegion(ptClient))
			{
				//--- resize to best fit
				if (Grid != null)
				{
					Grid.AutoSizeColumn(this.Col, Grid.AutoSizeMinWidth);
				}
			}
			else if (IsInResizeVerRegion(ptClient))
			{
				//--- resize to best fit
				if (Grid != null)
				{
					Grid.AutoSizeRow(this.Row, Grid.AutoSizeMinHeight);
				}
			}
		}
		#endregion


		#region private methods
		/// <summary>
		/// Determines whether the horizonal resize region is hit
		/// </summary>
		/// <param name="p">Client point</param>
		/// <returns>
		/// 	<c>true</c> if in resize hor region; otherwise, <c>false</c>.
		/// </returns>
		private bool IsInResizeHorRegion(Point p)
		{
			Rectangle rctDisplay = this.DisplayRectangle;
			// The region is the last five pixels up to and including Right; only X is tested.
			// Example: Right 120 gives X from 116 to 120.
			if (p.X >= rctDisplay.Right - 4 && p.X <= rctDisplay.Right)
			{
				return true;
			}			
			else
				return false;
		}


		/// <summary>
		/// Determines whether the vertical resize region is hit
		/// </summary>
		/// <param name="p">Client point</param>
		/// <returns>
		/// 	<c>true</c> if in resize ver region; otherwise, <c>false</c>.
		/// </returns>
		private bool IsInResizeVerRegion(Point p)
		{
			Rectangle rctDisplay = this.DisplayRectangle;
			// Same rule on Y: Bottom 40 gives Y from 36 to 40.
			if (p.Y >= rctDisplay.Bottom - 4 && p.Y <= rctDisplay.Bottom)
			{
				return true;
			}			
			else
				return false;
		}
		#endregion
	}
}
