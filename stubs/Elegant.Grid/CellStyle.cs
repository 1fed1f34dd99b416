// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.Collections.ObjectModel;

namespace Elegant.Grid
{
    /// <summary>
    /// How a cell is drawn and edited. LeftImageIndex draws an image of the grid's ImageList left
    /// of the content (-1: none).
    /// </summary>
    public class CellStyle
    {
        public bool AllowEdit { get; set; } = true;
        public int LeftImageIndex { get; set; } = -1;

        public CellStyle Clone() { return (CellStyle)MemberwiseClone(); }

        /// <summary>
        /// Styles by type; asking for a type not held adds a new style of it.
        /// </summary>
        public class Collection : Collection<CellStyle>
        {
            public CellStyle this[Type styleType]
            {
                get
                {
                    foreach (CellStyle s in this)
                        if (s.GetType() == styleType)
                            return s;
                    var style = (CellStyle)Activator.CreateInstance(styleType);
                    Add(style);
                    return style;
                }
            }

            public void AddRange(CellStyle[] styles)
            {
                foreach (CellStyle s in styles)
                    Add(s);
            }

            internal CellStyle Find(Type styleType)
            {
                foreach (CellStyle s in this)
                    if (styleType.IsInstanceOfType(s))
                        return s;
                return null;
            }
        }
    }
}
