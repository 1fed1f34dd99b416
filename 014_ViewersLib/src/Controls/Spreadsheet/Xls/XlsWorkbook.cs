/*
 * Builds a spreadsheet workbook over a native converter handle and turns the native formatting
 * records into drawing objects. The constructor passes color, font and format handlers to
 * xlsCreateWorkbook. Colors fill a local list, fonts become Font objects in fontTable, and each
 * format record becomes a CellFormat in formatTable whose fontIndex points into fontTable and
 * whose color indexes are resolved through ConvertColor. Border and color translation differ
 * between type 8 and other types. Sheets get the same native handle and type, and Dispose releases
 * the fonts and then the native workbook.
 */
using System;
using System.Collections.Generic;
using DevAge.Drawing;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using ViewersLib.Generic;
using ViewersLib.Controls.Spreadsheet;
using ViewersLib.Controls.Spreadsheet.Xls;
using ViewersLib.Generic.Utils;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace ViewersLib.Controls.Spreadsheet.Xls
{
    public class XlsWorkbook : IWorkbook
    {
        /// <summary>
        /// Only 8 is tested for, so any other type code takes the index-based XLS paths.
        /// </summary>
        private const int XlsxWbType = 8;
        private const int XlsWbType = 5;
        /// <summary>
        /// Native workbook handle written by xlsCreateWorkbook and passed to every native call and
        /// to each sheet.
        /// </summary>
        IntPtr self;
        /// <summary>
        /// Set by the constructor for this workbook and read by ConvertColor and by the sheets it
        /// creates.
        /// </summary>
        int wbType;
        /// <summary>
        /// Indexed [vertical, horizontal]: rows are top, middle, bottom and columns are left,
        /// center, right, matching the 0-2 values the format handler computes.
        /// </summary>
        DevAge.Drawing.ContentAlignment[,] alignmentTable = new ContentAlignment[,] {
            { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight },
            { ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight },
            { ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }
        };
        /// <summary>
        /// Filled by the font handler in native order, so a format's fontIndex is a position in
        /// this list; the Font objects are shared with the formats and disposed in Dispose.
        /// </summary>
        List<FontRecord> fontTable = new List<FontRecord>();
        List<CellFormat> formatTable = new List<CellFormat>();

        [DllImport("ConverterLib.dll")]
        static extern IntPtr xlsCreateWorkbook(IntPtr streamPtr, int type, NativeCallback formatHandler,
             ColorHandler colorHandler, FontHandler fontHandler, out IntPtr result, IntPtr stopperPtr);
        [DllImport("ConverterLib.dll")]
        static extern IntPtr xlsDestroyWorkbook(IntPtr self);
        [DllImport("ConverterLib.dll")]
        static extern IntPtr xlsGetSheetCount(IntPtr self, out int result);

        #region IWorkbook Members
        public void Dispose()
        {
            // These Font objects are the same instances held by the CellFormat entries in
            // FormatTable.
            foreach (FontRecord fontWrapper in fontTable)
            {
                fontWrapper.font.Dispose();
            }
            ViewerLibException.Dispatch(xlsDestroyWorkbook(self));
        }

        public int SheetCount
        {
            get
            {
                int result;
                ViewerLibException.Dispatch(xlsGetSheetCount(self, out result));
                return result;
            }
        }
        public ISheet GetSheet(int index)
        {
            // Each call creates a new sheet object over the shared handle; nothing is cached.
            return new XlsSheet(self, index, this, wbType);
        }

        #endregion

        /// <summary>
        /// Receives one packed color value per call; the constructor turns it into a Color with
        /// Color.FromArgb and appends it to the color list.
        /// </summary>
        internal delegate void ColorHandler(int c);
        /// <summary>
        /// nameSize counts UTF-16 characters, since the name is read with Marshal.PtrToStringUni;
        /// flags carries the XLS_FONT_* bits.
        /// </summary>
        internal delegate void FontHandler(IntPtr namePtr, int nameSize, float height, byte flags, int colorIndex);
        internal struct FontRecord
        {
            public Font font;
            public Color color;
        }

        /// <summary>
        /// Values 0 to 13 follow declaration order and are cast from the native style ints, so
        /// members must not be reordered.
        /// </summary>
        internal enum NativeBorderStyle
        {
            NoLine,
            Thin,
            Medium,
            Dashed,
            Dotted,
            Thick,
            Double,
            Hair,
            MediumDashed,
            ThinDashDotted,
            MediumDashDotted,
            ThinDashDotDotted,
            MediumDashDotDotted,
            SlantedMediumDashDotted
        }

        /// <summary>
        /// type is stored in wbType before any handler runs, because the handlers branch on it;
        /// stopperPtr goes straight to native code.
        /// </summary>
        public XlsWorkbook(IntPtr streamPtr, int type, IntPtr stopperPtr)
        {
            wbType = type;
            List<Color> colors = new List<Color>();
            // Colors are kept in arrival order; ConvertColor maps a native index to a position in
            // this list.
            ColorHandler ch = c => colors.Add(Color.FromArgb(c));

            StructReceiver<NativeFormatData> formatReceiver = new StructReceiver<NativeFormatData>();
            formatReceiver.Received += nativeFormat =>
            {
                CellFormat newFormat = new CellFormat();
                // An out-of-range fontIndex leaves Font and TextColor at their CellFormat
                // defaults.
                if (nativeFormat.fontIndex >= 0 && nativeFormat.fontIndex < fontTable.Count)
                {
                    newFormat.Font = fontTable[nativeFormat.fontIndex].font;
                    newFormat.TextColor = fontTable[nativeFormat.fontIndex].color;
                }
                // Type 8 resolves each border color index through ConvertColor and uses the Color
                // overload; other types call the int overload, which draws black lines (light gray
                // for NoLine) at half the widths.
                if (wbType == XlsxWbType)
                {
                    newFormat.Borders = new RectangleBorder(
                        ConvertBorderLine(nativeFormat.topBorderStyle, ConvertColor(nativeFormat.topBorderColor, colors)),
                        ConvertBorderLine(nativeFormat.bottomBorderStyle, ConvertColor(nativeFormat.bottomBorderColor, colors)),
                        ConvertBorderLine(nativeFormat.leftBorderStyle, ConvertColor(nativeFormat.leftBorderColor, colors)),
                        ConvertBorderLine(nativeFormat.rightBorderStyle, ConvertColor(nativeFormat.rightBorderColor, colors)));
                }
                else // XLS_WB_TYPE
                {
                    newFormat.Borders = new RectangleBorder(
                        ConvertBorderLine(nativeFormat.topBorderStyle,  nativeFormat.topBorderColor),
                        ConvertBorderLine(nativeFormat.bottomBorderStyle,  nativeFormat.bottomBorderColor),
                        ConvertBorderLine(nativeFormat.leftBorderStyle, nativeFormat.leftBorderColor),
                        ConvertBorderLine(nativeFormat.rightBorderStyle, nativeFormat.rightBorderColor));

                }

                // Native horizontal values 1, 2 and 3 become columns 0, 1 and 2, and anything else
                // means left; vertical values 0, 1 and 2 map straight to rows, and anything else
                // means top. For example, horizontal 2 with vertical 1 selects alignmentTable[1,
                // 1], MiddleCenter.
                int halign = 0, valign;
                switch (nativeFormat.horizontalAlignment)
                {
                    case 1: halign = 0; break;
                    case 2: halign = 1; break;
                    case 3: halign = 2; break;
                    default: halign = 0; break;
                }
                switch (nativeFormat.verticalAlignment)
                {
                    case 0: valign = 0; break;
                    case 1: valign = 1; break;
                    case 2: valign = 2; break;
                    default: valign = 0; break;
                }
                newFormat.TextAlign = alignmentTable[valign, halign];

                // Any non-zero fill pattern becomes a solid fill in the pattern foreground color;
                // no pattern gives white.
                if (nativeFormat.fillPattern != 0)
                {
                    newFormat.Background = new DevAge.Drawing.VisualElements.BackgroundSolid(
                        ConvertColor(nativeFormat.patternForeColor, colors));
                }
                else
                    newFormat.Background = new DevAge.Drawing.VisualElements.BackgroundSolid(Color.White);
                newFormat.Wrap = nativeFormat.textWrap;
                formatTable.Add(newFormat);
            };

            FontHandler fh = (namePtr, nameSize, height, flags, color) =>
            {
                FontRecord newFont = new XlsWorkbook.FontRecord();
                // A zero pointer falls back to Arial; otherwise nameSize UTF-16 characters are
                // read.
                string name = namePtr == IntPtr.Zero ? "Arial" : Marshal.PtrToStringUni(namePtr, nameSize);
                if (name == null)
                    return;
                FontStyle style = FontStyle.Regular;
                // Each set bit adds one style; flags 0x03, for example, gives Bold and Italic.
                if ((flags & XLS_FONT_BOLD_FLAG) != 0)
                    style |= FontStyle.Bold;
                if ((flags & XLS_FONT_ITALIC_FLAG) != 0)
                    style |= FontStyle.Italic;
                if ((flags & XLS_FONT_STRIKEOUT_FLAG) != 0)
                    style |= FontStyle.Strikeout;
                if ((flags & XLS_FONT_UNDERLINE_FLAG) != 0)
                    style |= FontStyle.Underline;

                // A height of zero or less becomes 10; the size is in points, the unit this Font
                // constructor uses by default.
                newFont.font = new Font(name, height > 0 ? height : 10, style);
                newFont.color = ConvertColor(color, colors);
                fontTable.Add(newFont);
            };


            // The out parameter writes the native handle straight into self.
            ViewerLibException.Dispatch(xlsCreateWorkbook(streamPtr, type, formatReceiver.NativeHandler,
                ch, fh, out self, stopperPtr));
        }

        /// <summary>
        /// Returns the live list rather than a copy, in native format order.
        /// </summary>
        public IList<CellFormat> FormatTable { get { return formatTable; } }

        /// <summary>
        /// Если файл не открывается, возвращается невалидный workbook.
        /// </summary>
        public bool IsValid { get { return self != IntPtr.Zero; } }

        #region Border serialization
        /// <summary>
        /// The sequential layout must match the native record field for field: each int is 4 bytes
        /// and each bool is marshalled as one byte, so adding, removing or reordering fields
        /// misreads every later value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class NativeFormatData
        {
            // some data storage
            public int fontIndex;
            public int formatIndex;
            public int parentStyle;


            // alignment
            public int horizontalAlignment;
            public int verticalAlignment;
            public int rotationAngle;
            public int indentLevel;

            // border
            public int leftBorderStyle, leftBorderColor;
            public int rightBorderStyle, rightBorderColor;
            public int topBorderStyle, topBorderColor;
            public int bottomBorderStyle, bottomBorderColor;
            public int diagonalStyle, diagonalColor;

            // fill
            public int fillPattern;
            public int patternForeColor, patternBackColor;

            // misc flags
            [MarshalAs(UnmanagedType.U1)]
            public bool locked;
            [MarshalAs(UnmanagedType.U1)]
            public bool formulaHidden;
            [MarshalAs(UnmanagedType.U1)]
            public bool textWrap;
            [MarshalAs(UnmanagedType.U1)]
            public bool stackedLetters;
            [MarshalAs(UnmanagedType.U1)]
            public bool shrinkContent;
            [MarshalAs(UnmanagedType.U1)]
            public bool diagonalTopLeft;
            [MarshalAs(UnmanagedType.U1)]
            public bool diagonalBottomLeft;
        }

        private const int XLS_FONT_BOLD_FLAG = 0x01;
        private const int XLS_FONT_ITALIC_FLAG = 0x02;
        private const int XLS_FONT_STRIKEOUT_FLAG = 0x04;
        private const int XLS_FONT_UNDERLINE_FLAG = 0x08;

        /// <summary>
        /// Used for non-8 types. The color index is not consulted: lines are black, except NoLine,
        /// which draws a thin light gray line. Widths are half those of the Color overload; Medium,
        /// for example, is 1 here and 2 there.
        /// </summary>
        private static BorderLine ConvertBorderLine(int style, int colorIndex)
        {
            Color color = Color.Black;
            float width;
            DashStyle dashStyle;
            switch ((NativeBorderStyle)style)
            {
                case NativeBorderStyle.NoLine: width = 0.5f; dashStyle = DashStyle.Solid; color = Color.LightGray; break;
                case NativeBorderStyle.Thin: width = 0.5f; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Medium: width = 1; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Dashed: width = 0.5f; dashStyle = DashStyle.Dash; break;
                case NativeBorderStyle.Dotted: width = 0.5f; dashStyle = DashStyle.Dot; break;
                case NativeBorderStyle.Thick: width = 2; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Double: width = 2; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Hair: width = 0.1f; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.MediumDashed: width = 1; dashStyle = DashStyle.Dash; break;
                case NativeBorderStyle.ThinDashDotted: width = 0.5f; dashStyle = DashStyle.DashDot; break;
                case NativeBorderStyle.MediumDashDotted: width = 1; dashStyle = DashStyle.DashDot; break;
                case NativeBorderStyle.ThinDashDotDotted: width = 0.5f; dashStyle = DashStyle.DashDotDot; break;
                case NativeBorderStyle.MediumDashDotDotted: width = 1; dashStyle = DashStyle.DashDotDot; break;
                case NativeBorderStyle.SlantedMediumDashDotted: width = 1; dashStyle = DashStyle.DashDot; break;
                default: width = 0.5f; dashStyle = DashStyle.Solid; break;
            }

            return new BorderLine(color, width, dashStyle);
        }
        private static BorderLine ConvertBorderLine(int style, Color color)
        {
            float width;
            DashStyle dashStyle;
            switch ((NativeBorderStyle)style)
            {
                case NativeBorderStyle.NoLine: width = 0.1f; dashStyle = DashStyle.Solid; color = Color.Transparent; break;
                case NativeBorderStyle.Thin: width = 1; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Medium: width = 2; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Dashed: width = 1; dashStyle = DashStyle.Dash; break;
                case NativeBorderStyle.Dotted: width = 1; dashStyle = DashStyle.Dot; break;
                case NativeBorderStyle.Thick: width = 3; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Double: width = 2; dashStyle = DashStyle.Solid; break;
                case NativeBorderStyle.Hair: width = 1; dashStyle = DashStyle.Dot; break;
                case NativeBorderStyle.MediumDashed: width = 1; dashStyle = DashStyle.Dash; break;
                case NativeBorderStyle.ThinDashDotted: width = 1; dashStyle = DashStyle.DashDot; break;
                case NativeBorderStyle.MediumDashDotted: width = 1; dashStyle = DashStyle.DashDot; break;
                case NativeBorderStyle.ThinDashDotDotted: width = 1; dashStyle = DashStyle.DashDotDot; break;
                case NativeBorderStyle.MediumDashDotDotted: width = 1; dashStyle = DashStyle.DashDotDot; break;
                case NativeBorderStyle.SlantedMediumDashDotted: width = 1; dashStyle = DashStyle.DashDot; break;
                default: width = 1; dashStyle = DashStyle.Solid; break;
            }

            return new BorderLine(color, width, dashStyle);
        }

        private Color ConvertColor(int colorIndex, List<Color> colorTable)
        {
            // Type 8 indexes the list directly; index 3, for example, returns the fourth color
            // received.
            if (wbType == XlsxWbType)
            {
                if (colorIndex >= 0 && colorIndex < colorTable.Count)
                    return colorTable[colorIndex];
            }
            else
            {
                // Other types use a palette offset by 8: indexes 0x08 to 0x3F map to list position
                // index minus 8, so 0x0A returns colorTable[2].
                if (colorIndex >= 0x08 && colorIndex < 0x40 && colorIndex - 8 < colorTable.Count)
                    return colorTable[colorIndex - 8];
            }

            // Indexes not resolved above fall through to fixed values here: 0x40 and 0x7FFF give
            // black, and 0x41 gives white.
            if (colorIndex == 0x40)
                // font - black, normal - white
                return Color.FromArgb(0, 0, 0);
            if (colorIndex == 0x41)
                // font - white, normal - black
                return Color.FromArgb(255, 255, 255);
            if (colorIndex == 0x7FFF)
                // just black
                return Color.FromArgb(0, 0, 0);

            // some well-known indices used in borders
            Color result = Color.Black;
            // Indexes 0 to 7 get fixed colors, and any other unresolved index is black; with type
            // 8 these apply only when the list is too short.
            switch (colorIndex)
            {
                case 0: result = Color.FromArgb(0, 0, 0); break;
                case 1: result = Color.FromArgb(255, 255, 255); break;
                case 2: result = Color.FromArgb(255, 0, 0); break;
                case 3: result = Color.FromArgb(0, 255, 0); break;
                case 4: result = Color.FromArgb(0, 0, 255); break;
                case 5: result = Color.FromArgb(255, 255, 0); break;
                case 6: result = Color.FromArgb(255, 0, 255); break;
                case 7: result = Color.FromArgb(0, 255, 255); break;

                default: result = Color.Black; break;
            }
            return result;
        }

        #endregion
    }
}
