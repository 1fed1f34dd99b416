/*
 * Provides a cell that paints a list of extra images over its normal content, each image with its
 * own alignment. CellImage pairs one image with one ContentAlignment, and CellImageCollection is a
 * typed list of these pairs whose order decides the paint order. InvokePaint first lets the base
 * Cell paint itself, then walks the collection and draws each image into the cell's display
 * rectangle. Callers fill the list through SubImages, and the next paint picks up the changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeRa
{
	#region CellMultiImagesClass
	public class CellMultiImages : Cell
	{
		#region CellImageClass
		/// <summary>
		/// Represents a normal Image with Alignment property
		/// Used for CellMultiImages cells.
		/// </summary>
		public class CellImage
		{
			private Image m_Image;
			private ContentAlignment m_Alignment;
			
			/// <summary>
			/// Stores both values as given, with no null check; there are no setters, so a
			/// CellImage keeps them for its lifetime.
			/// </summary>
			public CellImage(Image p_Image, ContentAlignment p_Align)
			{
				m_Image = p_Image;
				m_Alignment = p_Align;
			}

			public Image Image
			{
				get { return m_Image; }
			}
			
			public ContentAlignment Alignment
			{
				get { return m_Alignment; }
			}
		}
		#endregion
		#region CellImageCollectionClass
		/// <summary>
		/// Every member forwards to the CollectionBase inner List, so the insertion order is the
		/// order in which InvokePaint draws the images.
		/// </summary>
		public class CellImageCollection: CollectionBase 
		{
			public CellImageCollection() {}

			public CellImageCollection(CellImage[] items) 
				{AddRange(items);}

			public CellImageCollection(CellImageCollection items) 
				{AddRange(items);}
			
			public virtual void AddRange(CellImage[] items) 
			{
				foreach (CellImage item in items) 
					this.List.Add(item);

			}

			public virtual void AddRange(CellImageCollection items) 
			{
				foreach (CellImage item in items) 
					this.List.Add(item);
			}

			public virtual void Add(CellImage value) 
				{this.List.Add(value);}

			public virtual bool Contains(CellImage value) 
				{return this.List.Contains(value);}

			public virtual int IndexOf(CellImage value) 
				{return this.List.IndexOf(value);}

			public virtual void Insert(int index, CellImage value) 
				{this.List.Insert(index, value);}

			public virtual CellImage this[int index] 
			{
				get {return (CellImage) this.List[index];} 
				set {this.List[index] = value;}
			}

			public virtual void Remove(CellImage value) 
				{List.Remove(value);}

			public virtual Enumerator GetEnumerator() 
				{return new Enumerator(this);}

			/// <summary>
			/// Wraps the base enumerator so that foreach over the collection yields CellImage
			/// without a cast; the typed GetEnumerator above hides the base one.
			/// </summary>
			public class Enumerator: System.Collections.IEnumerator
			{
				private System.Collections.IEnumerator wrapped;

				public Enumerator(CellImageCollection collection) 
					{this.wrapped = ((CollectionBase)collection).GetEnumerator();}

				public CellImage Current 
					{get {return (CellImage) (this.wrapped.Current);}}

				object System.Collections.IEnumerator.Current 
					{get {return (CellImage) (this.wrapped.Current);}}

				public bool MoveNext() 
					{return this.wrapped.MoveNext();}

				public void Reset() 
					{this.wrapped.Reset();}
			}
		}
		#endregion
		#region private Fields
		/// <summary>
		/// Created with the field, so both constructors start with an empty, non-null list.
		/// </summary>
		private CellImageCollection m_Images = new CellImageCollection();
		#endregion

		#region Constructors
		public CellMultiImages () {}
		public CellMultiImages(object p_value) : base(p_value) {}
		#endregion

		/// <summary>
		/// Returns the live collection rather than a copy.
		/// </summary>
		public CellImageCollection SubImages
		{
			get
			{
				return m_Images;
			}
		}

		public override void InvokePaint(PaintEventArgs e, Rectangle p_AbsoluteRectangle, bool p_bChekIfIsRegion)
		{
			// Base painting runs first, so the sub-images land on top of it.
			base.InvokePaint(e, p_AbsoluteRectangle , p_bChekIfIsRegion);
			Rectangle l_rect = this.DisplayRectangle;
			
			for (int k=0; k<m_Images.Count;k++)
			{
				// Null entries can get in through Add, Insert or the indexer, so they are skipped
				// here.
				if (m_Images[k]!=null)
				{
					// Each image is drawn separately into the same DisplayRectangle with the
					// cell's four border values, so a later entry covers an earlier one wherever
					// they overlap.
					Cell.PaintImageAndText(e.Graphics, 
						l_rect, 
						m_Images[k].Image, 
						m_Images[k].Alignment,
						false,
						null,
						null, 
						false, 
						this.VisualProperties.Border.Left, 
						this.VisualProperties.Border.Top, 
						this.VisualProperties.Border.Right, 
						this.VisualProperties.Border.Bottom,
						Color.Black, null);

				}

			}
			
		}
	}

	#endregion
}
