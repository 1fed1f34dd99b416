using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MeldeRa
{
	#region CellVisualProperties

	/// <summary>
	/// This Class is used to define the properties of the displayed Cells.
	/// This Class could be *Readonly* : that menas this object will not be changeable.
	/// </summary>
	[Serializable]
	public class CellVisualProperties : ICloneable
	{
		///////////////////////////////////////////////////////////////////////
		// Static

		/// <summary>
		/// A default Static CellVisualProperties read-only object
		/// This Cell Visual Properties is used by all the Cells
		/// that was created without defining their specific CellVisualProperties
		/// </summary>
		public static readonly CellVisualProperties Default = new CellVisualProperties(true);

		///////////////////////////////////////////////////////////////////////
		// Fields

		/// <summary>
		/// If true: then this instance is read-only
		/// </summary>
		private bool m_bIsReadOnly;

		//Handlers of the Change event
		private EventHandler eg;
		///////////////////////////////////////////////////////////////////////
		// Properties.

		/// <summary>
		/// The Text Font 
		/// </summary>
		private Font m_Font;

		/// <summary>
		/// The Text StringFormat
		/// </summary>
		private StringFormat m_StringFormat = StringFormat.GenericDefault;

		/// <summary>
		/// The Cell Background Color.
		/// </summary>
		private Color m_BackColor;
		
		/// <summary>
		/// The Cell Foreground Color.
		/// </summary>
		private Color m_ForeColor;
		
		/// <summary>
		/// The Cell SELECTION Foreground Color.
		/// Used when the Cell is selected
		/// </summary>
		private Color m_SelectionForeColor;
		
		/// <summary>
		/// The Cell SELECTION Background Color.
		/// Used when the Cell is selected
		/// </summary>
		private Color m_SelectionBackColor;
		
		/// <summary>
		/// The Cell FOCUS Foreground Color.
		/// Used when the Cell has Focus
		/// </summary>
		private Color m_FocusForeColor;
		
		/// <summary>
		/// The Cell FOCUS Background Color.
		/// Used when the Cell has Focus
		/// </summary>
		private Color m_FocusBackColor;
		
		/// <summary>
		/// The Cell Cursor
		/// </summary>
		private Cursor m_Cursor;
		
		/// <summary>
		/// The Cell Image
		/// </summary>
		private Image m_Image;
		
		/// <summary>
		/// The Image Alignment inside the CELL
		/// MiddleLeft by default
		/// </summary>
		private ContentAlignment m_ImageAlignment = ContentAlignment.MiddleLeft;
		
		/// <summary>
		/// If true, then the image will be streched
		/// Otherwise, it will only use the image extents to draw it,
		/// this action could cause the Image to be bigger than the Cell
		/// </summary>
		private bool m_imgStretch;
		
		/// <summary>
		/// If true, then the Image draw-box will be drawn taking into account the text box.
		/// If false, then the text and image will be aligned in the same draw-box.
		/// </summary>
		private bool m_AlignTextToImage = true;

		/// <summary>
		/// Define if the state where the Cell is editable
		/// </summary>
		private EditableMode m_EditableMode = EditableMode.F2Key | EditableMode.DoubleClick;


		/// <summary>
		/// Cell Border
		/// </summary>
		private CellBorder m_Border;
		
		/// <summary>
		/// Focus Cell Border
		/// </summary>
		private CellBorder m_FocusBorder;
		
		/// <summary>
		/// Selection Cell Border
		/// </summary>
		private CellBorder m_SelectionBorder;

		///////////////////////////////////////////////////////////////////////
		// Constructors

		/// <summary>
		/// Constructor without params
		/// By default it will not be readonly
		/// </summary>
		public CellVisualProperties() : this( false ){}

		/// <summary>
		/// Constructor.
		/// Creates a CellVisualProperties object
		/// </summary>
		/// <param name="p_bReadOnly">If true then this instance is set to Read Only mode</param>
		public CellVisualProperties(bool p_bReadOnly)
		{
			//
			// Store read-only value
			//
			m_bIsReadOnly = p_bReadOnly;

			//Initial Values 
			m_Cursor = null;

			m_BackColor = Color.FromKnownColor( KnownColor.Window );
			m_ForeColor = Color.FromKnownColor( KnownColor.WindowText );
			m_SelectionBackColor = Color.FromKnownColor( KnownColor.Highlight );
			m_SelectionForeColor = Color.FromKnownColor( KnownColor.HighlightText );
			// Focus back colour is a lightened copy of the selection back colour, taken once here;
			// a later change to SelectionBackColor does not update it.
			m_FocusBackColor = ControlPaint.LightLight(this.m_SelectionBackColor);
			// Copies the fore colour's value at construction; the two stay independent afterwards.
			m_FocusForeColor = m_ForeColor;

			//Initial Values
			m_Font = null;
			m_Image = null;
			m_ImageAlignment = ContentAlignment.MiddleLeft;
			m_imgStretch = false;
			m_AlignTextToImage = true;

			//Initial StringFormat Values
			m_StringFormat = (StringFormat) StringFormat.GenericDefault.Clone();
			// Sets the MiddleLeft alignment directly on the StringFormat, so it must follow the
			// clone above to change only this instance's own copy. It also works on a read-only
			// instance, because it does not go through the checked property setter.
			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.Alignment = StringAlignment.Near;

			m_EditableMode = EditableMode.F2Key | EditableMode.DoubleClick;
			m_Border = new CellBorder( 
				new Border( Color.LightGray, 1f ),
				new Border( Color.LightGray, 1f ) );// normal cells
			// Focus and selection borders start as the normal border; assigning Border later
			// leaves them unchanged.
			m_FocusBorder = m_Border;
			m_SelectionBorder = m_Border;
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public CellVisualProperties(
			bool p_bReadOnly,
			Color p_BackColor,
			Color p_ForeColor,
			Color p_SelectionBackColor,
			Color p_SelectionForeColor,
			Color p_FocusBackColor,
			Color p_FocusForeColor,
			Font p_Font,
			StringFormat p_StringFormat,
			Image p_Image,
			ContentAlignment p_ImageAlignment,
			bool p_bImgStretch,
			bool p_bAlignTextToImage,
			Cursor p_Cursor,
			EditableMode p_EditableMode,
			CellBorder p_Border,
			CellBorder p_FocusBorder,
			CellBorder p_SelectionBorder)
		{
			// Stores every argument as given, with no copies and no null checks. Clone depends on
			// this, passing objects it has already duplicated.
			m_bIsReadOnly = p_bReadOnly;
			
			m_BackColor = p_BackColor;
			m_Cursor =  p_Cursor ;
			m_FocusBorder = p_FocusBorder;
			m_Font = p_Font;
			m_ForeColor = p_ForeColor;
			m_Image = p_Image;
			m_ImageAlignment = p_ImageAlignment;
			m_imgStretch = p_bImgStretch;
			m_AlignTextToImage = p_bAlignTextToImage;
			m_EditableMode = p_EditableMode;
			m_SelectionBackColor = p_SelectionBackColor;
			m_SelectionForeColor = p_SelectionForeColor;
			m_FocusBackColor = p_FocusBackColor;
			m_FocusForeColor = p_FocusForeColor;
			

			m_StringFormat = p_StringFormat ; 

			m_Border = p_Border ; 
			m_FocusBorder = p_FocusBorder ; 
			m_SelectionBorder = p_SelectionBorder ; 
		}

		#region Events

		/// <summary>
		/// Change event
		/// Representa el evento de Cambio 
		/// </summary>
		public event System.EventHandler Change
		{
			add
			{
				// Subscribe and unsubscribe are serialised on this instance so concurrent callers
				// do not lose handlers.
				lock(this)				
				{
					eg += value;		
				}
			}
			remove 
			{
				lock(this)				
				{
					eg -= value;		
				}
			}
		}

		/// <summary>
		/// OnChange
		/// Método que provoca el evento de cambio
		/// </summary>
		protected virtual void OnChange() 
		{
			// Raised after every accepted setter call, even when the new value equals the old one.
			if(eg != null) eg(this, EventArgs.Empty);
			
		}

		#endregion
		
		///////////////////////////////////////////////////////////////////////
		// Properties.

		/// <summary>
		/// Gets or sets the StringFormat of the text.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public StringFormat StringFormat
		{
			get
			{
				return m_StringFormat;
			}
			set
			{
				// Read-only instances, such as Default, throw before assigning, so neither the
				// value nor the Change event is touched. Every setter below follows the same rule.
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_StringFormat = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_Font = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the back color.
		/// </summary>
		public Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_BackColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the fore color.
		/// </summary>
		public Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_ForeColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the selection fore color.
		/// </summary>
		public Color SelectionForeColor
		{
			get
			{
				return m_SelectionForeColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_SelectionForeColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the selection back color.
		/// </summary>
		public Color SelectionBackColor
		{
			get
			{
				return m_SelectionBackColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_SelectionBackColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the focus fore color.
		/// </summary>
		public Color FocusForeColor
		{
			get
			{
				return m_FocusForeColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_FocusForeColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the focus back color.
		/// </summary>
		public Color FocusBackColor
		{
			get
			{
				return m_FocusBackColor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_FocusBackColor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the cursor.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
				return m_Cursor;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_Cursor = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_Image = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the values indicating whether the image is
		/// stretched to fill the entire cell.
		/// </summary>
		public bool ImageStretch
		{
			get
			{
				return m_imgStretch;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_imgStretch = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the values indicating if the text should be affected
		/// by the image alignment. If false the free space of the cell 
		/// is taken into account when drawing text and image.
		/// </summary>
		public bool AlignTextToImage
		{
			get
			{
				return m_AlignTextToImage;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_AlignTextToImage = value;
				OnChange();
			}
		}

		
		/// <summary>
		/// Gets or sets the values indicating the image alignment.
		/// </summary>
		public ContentAlignment ImageAlignment
		{
			get
			{
				return m_ImageAlignment;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_ImageAlignment = value;
				OnChange();
			}
		}

		
		/// <summary>
		/// Gets or sets a value indicating whether the Cell is editable.
		/// </summary>
		public EditableMode EditableMode
		{
			get
			{
				return m_EditableMode;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_EditableMode = value;
				OnChange();
			}
		}

		
		/// <summary>
		/// Gets or sets the border for the Cell.
		/// </summary>
		public CellBorder Border
		{
			get
			{
				return m_Border;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_Border = value;
				OnChange();
			}
		}


		/// <summary>
		/// Gets or sets the border drawn when the cell is in focus.
		/// </summary>
		public CellBorder FocusBorder
		{
			get
			{
				return m_FocusBorder;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}

				m_FocusBorder = value;
				OnChange();
			}
		}

		
		/// <summary>
		/// Gets or sets the border drawn when the cell is selected.
		/// </summary>
		public CellBorder SelectionBorder
		{
			get
			{
				return m_SelectionBorder;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}
			
				m_SelectionBorder = value;
				OnChange();
			}
		}


		///////////////////////////////////////////////////////////////////////
		// Methods

		/// <summary>
		/// Clone
		/// ICloneable implementation
		/// </summary>
		public object Clone()
		{
			// Keeps the current read-only flag, so cloning Default yields another read-only
			// object; use Clone(false) for an editable copy.
			return Clone(m_bIsReadOnly);
		}

		/// <summary>
		/// Clone
		/// Crea un Objeto con el mismo estado que la instancia actual, con la
		/// salvedad de que el valor de propiedad es el que se pasa como argumento
		/// </summary>
		public object Clone(bool p_bReadOnly)
		{
			// Image, font and string format are duplicated so the copy can be changed or disposed
			// without affecting this one; null stays null. Cursor and borders are passed on as
			// held.
			Image l_Image=null;

			if ( m_Image != null )
			{
				l_Image = Utility.ImageClone(this.m_Image);
			}

			Font l_Font= null;
			if( m_Font!=null)
			{
				l_Font = (Font)m_Font.Clone();
			}

			StringFormat l_StringFormat = null;
			if( m_StringFormat!=null)
			{
				l_StringFormat = (StringFormat)m_StringFormat.Clone();
			}

			
			return new CellVisualProperties(
				p_bReadOnly,
				m_BackColor,
				m_ForeColor,
				m_SelectionBackColor,
				m_SelectionForeColor,
				m_FocusBackColor,
				m_FocusForeColor,
				l_Font,
				l_StringFormat,
				l_Image,
				m_ImageAlignment,
				m_imgStretch,
				m_AlignTextToImage,
				m_Cursor,
				m_EditableMode,
				m_Border,
				m_FocusBorder,
				m_SelectionBorder );
		}


		public bool WordWrap
		{
			get
			{
				// Wrapping is on exactly when the NoWrap flag is clear.
				if ( (this.StringFormat.FormatFlags & System.Drawing.StringFormatFlags.NoWrap) == System.Drawing.StringFormatFlags.NoWrap )
					return false;
				else
					return true;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}

				// XOR runs only when NoWrap is currently set, so it always clears the flag, e.g.
				// NoWrap|DirectionVertical becomes DirectionVertical. Without the guard it would
				// set NoWrap on an already wrapping format.
				if ( value == true && !this.WordWrap )
					this.StringFormat.FormatFlags ^= System.Drawing.StringFormatFlags.NoWrap;
				else if ( value == false )
					this.StringFormat.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
				OnChange();
			}
		}

		public ContentAlignment TextAlignment 
		{
			get
			{
				// Reads LineAlignment as vertical and Alignment as horizontal; any combination not
				// matched above, including Middle with Center, ends as MiddleCenter.
				if (Utility.IsBottom(StringFormat) && Utility.IsLeft(StringFormat))
					return ContentAlignment.BottomLeft;
				else if (Utility.IsBottom(StringFormat) && Utility.IsRight(StringFormat))
					return ContentAlignment.BottomRight;
				else if (Utility.IsBottom(StringFormat) && Utility.IsCenter(StringFormat))
					return ContentAlignment.BottomCenter;
				else if (Utility.IsTop(StringFormat) && Utility.IsLeft(StringFormat))
					return ContentAlignment.TopLeft;
				else if (Utility.IsTop(StringFormat) && Utility.IsRight(StringFormat))
					return ContentAlignment.TopRight;
				else if (Utility.IsTop(StringFormat) && Utility.IsCenter(StringFormat))
					return ContentAlignment.TopCenter;
				else if (Utility.IsMiddle(StringFormat) && Utility.IsLeft(StringFormat))
					return ContentAlignment.MiddleLeft;
				else if (Utility.IsMiddle(StringFormat) && Utility.IsRight(StringFormat))
					return ContentAlignment.MiddleRight;
				else
					return ContentAlignment.MiddleCenter;
			}
			set
			{
				if(m_bIsReadOnly)
				{
					throw new ObjectIsReadOnlyException("CellVisualProperties is readonly.");
				}

				// Bottom maps to Far and Top to Near, otherwise Center; horizontally Left is Near
				// and Right is Far. E.g. BottomRight gives LineAlignment Far and Alignment Far.
				if (Utility.IsBottom(value))
					this.StringFormat.LineAlignment = StringAlignment.Far;
				else if (Utility.IsTop(value))
					this.StringFormat.LineAlignment = StringAlignment.Near;
				else
					this.StringFormat.LineAlignment = StringAlignment.Center;
				if (Utility.IsLeft(value))
					this.StringFormat.Alignment = StringAlignment.Near;
				else if (Utility.IsRight(value))
					this.StringFormat.Alignment = StringAlignment.Far;
				else
					this.StringFormat.Alignment = StringAlignment.Center;
				OnChange();
			}
		}
	}
	#endregion
}
