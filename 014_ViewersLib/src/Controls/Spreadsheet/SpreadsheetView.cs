/*
 * Cell view that paints a spreadsheet: index 0 in either direction is a header with a fixed
 * gradient and format, and every other position shows text and format read from the ISheet.
 * PrepareView runs first for each cell and records its position and comment flag in fields that
 * OnDrawContent reads, since the draw call only receives the area. After drawing the text,
 * OnDrawContent marks overflowing text with a blue bottom-right triangle and tells the sheet
 * whether the whole text fits. It also marks commented cells with a red top-right triangle.
 */
using System;
using SourceGrid.Cells.Views;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace ViewersLib.Controls.Spreadsheet
{
    class SpreadsheetView : Cell
    {
        /// <summary>
        /// Side length in pixels of both corner markers.
        /// </summary>
        private const int triangleDim = 5;
        private bool _hascomment = false;

        private int _myrow;
        private int _mycol;

        public SpreadsheetView()
        {
            fixedBackground = new BackgroundLinearGradient(Color.FromArgb(250, 250, 250), Color.FromArgb(210, 210, 210), 90f);
            fixedFormat = new CellFormat();
            fixedFormat.Borders = new RectangleBorder(new BorderLine(Color.LightGray, 0.5f));
            fixedFormat.Background = new BackgroundSolid(Color.White);
            fixedFormat.TextColor = Color.Black;
            fixedFormat.Font = new Font("Arial", 10f);
            drawContext.measureMargin = new SizeF(3f, 5f);
            drawContext.minMeasureSz = new SizeF(1, 1);
            drawContext.maxMeasureSz = new SizeF(10000, 10000);
            // Both marker shapes are built once at the origin and are cloned and moved for each
            // draw. triangle covers the top-right half of a 5-pixel square; triangle2 covers its
            // bottom-right half.
            drawContext.triangle = new GraphicsPath();
            drawContext.triangle2 = new GraphicsPath();
            drawContext.triangle.AddLine(0, 0, triangleDim, 0);
            drawContext.triangle.AddLine(triangleDim, 0, triangleDim, triangleDim);
            drawContext.triangle.AddLine(0, 0, 0, 0);
            drawContext.triangle2.AddLine(0, triangleDim, triangleDim, 0);
            drawContext.triangle2.AddLine(triangleDim, 0, triangleDim, triangleDim);
            drawContext.triangle2.AddLine(0, triangleDim, triangleDim, 0);
        }

        protected override void PrepareView(SourceGrid.CellContext context)
        {
            // Reset for every cell, so a flag from the previously drawn cell cannot carry over.
            _hascomment = false;
            _mycol = context.Position.Column;
            _myrow = context.Position.Row;

            if (sheet != null)
            {
                int row = context.Position.Row;
                int col = context.Position.Column;
                if (row == 0 && col == 0)
                {
                    this.ElementText.Value = "";
                    this.Background = fixedBackground;
                    SetupFormat(fixedFormat, true);
                    return;
                }
                if (row == 0)
                {
                    // Column headers get letters: column 1 is A, 26 is Z, 27 is AA.
                    this.ElementText.Value = ConvertColumnIndexToCaption(col);
                    this.Background = fixedBackground;
                    SetupFormat(fixedFormat, true);
                    return;
                }
                if (col == 0)
                {
                    // Row headers show the index itself, so sheet row 1 is labelled 1.
                    this.ElementText.Value = row.ToString();
                    this.Background = fixedBackground;
                    SetupFormat(fixedFormat, true);
                    return;
                }

                string _text;
                string _formula;
                CellFormat oleFormat;
                string comment;
                // GetCell takes the column before the row, while SetEntireCellTextVisible below
                // takes the row first.
                sheet.GetCell(context.Position.Column, context.Position.Row, out _text, out _formula, out oleFormat, out comment);
                this.ElementText.Value = _text;
                SetupFormat(oleFormat, false);
                // Any non-empty comment string turns on the red top-right marker drawn in
                // OnDrawContent.
                if (comment != string.Empty)
                    _hascomment = true;
            }
            else
            {
                this.ElementText.Value = string.Empty;
            }
        }

        public ISheet Sheet
        {
            get { return sheet; }
            set { sheet = value; }
        }
        
        /// <summary>
        /// The format applied most recently, compared by reference, so repeated draws with the same
        /// CellFormat object skip re-applying the font, borders and alignment.
        /// </summary>
        CellFormat lastFormat = null;

        #region private void SetupFormat(CellFormat format, bool fixedback)

        /// <summary>
        /// Copies the font, borders, text color, alignment and wrapping from the format onto the
        /// text element. fixedBack forces the header gradient in place of the format's own
        /// background. A null format only resets the font to the header font.
        /// </summary>
        private void SetupFormat(CellFormat format, bool fixedBack)
        {
            if (!object.ReferenceEquals(lastFormat, format))
            {
                if (format != null)
                {
                    ElementText.Font = format.Font;
                    Border = format.Borders;
                    ElementText.ForeColor = format.TextColor;

                    TrimmingMode = SourceGrid.TrimmingMode.Char;

                    TextGDI txt = ElementText as TextGDI;
                    txt.Alignment = format.TextAlign;
                    // Zero flags let GDI+ wrap text inside the cell. NoWrap keeps it on one line,
                    // trimmed by character.
                    if (format.Wrap)
                        txt.StringFormat.FormatFlags = 0;
                    else
                        txt.StringFormat.FormatFlags = StringFormatFlags.NoWrap;

                    if (!fixedBack)
                        Background = format.Background;
                }
                else
                {
                    Font = fixedFormat.Font;
                }
                if (fixedBack)
                    Background = fixedBackground;
                lastFormat = format;

            }
        }

        /// <summary>
        /// Builds a letter caption recursively in base 26 with no zero digit. For 28: first = 27/26
        /// = 1 and second = 28 − 26 = 2, giving caption(1) + "B" = "AB". For 703: first = 27, which
        /// gives "AA", and second = 1, so the result is "AAA". Expects col of at least 1.
        /// </summary>
        private static string ConvertColumnIndexToCaption(int col)
        {
            int firstLetter = (col - 1) / 26;
            int secondLetter = col - (firstLetter) * 26;
            string retVal = "";
            if (firstLetter > 0)
            {
                retVal += ConvertColumnIndexToCaption(firstLetter);
            }
            retVal += new String(((char)('A' + secondLetter - 1)), 1);
            return retVal;
        }

        #endregion

        protected override void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            base.OnDraw(graphics, area);
        }

        #region Implementation
        protected override void OnDrawContent(GraphicsCache graphics, RectangleF area)
        {
            IVisualElement e = ElementText;
            e.Draw(graphics, area);
            if (_mycol > 0 && _myrow > 0 && sheet != null)
            {

                // A MeasureHelper is rebuilt only when the GraphicsCache instance changes, so
                // cells drawn with the same cache share one.
                if (!object.ReferenceEquals(graphics, drawContext.prevGraphics))
                {
                    drawContext.prevGraphics = graphics;
                    drawContext.prevHelper = new MeasureHelper(graphics);
                }
                SizeF _expandedArea = e.Measure(drawContext.prevHelper, drawContext.minMeasureSz, drawContext.maxMeasureSz);
                // The margin is subtracted from the measured size before comparing. Example: text
                // measuring 110 wide in a 100-wide cell gives 107 > 100 and counts as overflow,
                // while 102 wide gives 99 and fits.
                if (_expandedArea.Width - drawContext.measureMargin.Width > area.Width || _expandedArea.Height - drawContext.measureMargin.Height > area.Height)
                {
                    using (GraphicsPath p = (GraphicsPath)drawContext.triangle2.Clone())
                    {
                        p.Transform(new Matrix(1, 0, 0, 1, area.Right - triangleDim, area.Bottom - triangleDim));
                        graphics.Graphics.FillPath(Brushes.Blue, p);
                    }
                    // Reports to the sheet whether this cell's full text is on screen.
                    sheet.SetEntireCellTextVisible(_myrow, _mycol, false);
                }
                else
                {
                    sheet.SetEntireCellTextVisible(_myrow, _mycol, true);
                }
                if (_hascomment)
                {
                    using (GraphicsPath p = (GraphicsPath)drawContext.triangle.Clone())
                    {
                        p.Transform(new Matrix(1, 0, 0, 1, area.Right - triangleDim, area.Top));
                        graphics.Graphics.FillPath(Brushes.Red, p);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Drawing state for this view: measuring limits and margin, the two marker templates, and
        /// the last GraphicsCache with its MeasureHelper.
        /// </summary>
        private struct DrawContext
        {
            public SizeF measureMargin;
            public SizeF minMeasureSz;
            public SizeF maxMeasureSz;
            public GraphicsPath triangle;
            public GraphicsPath triangle2;
            public GraphicsCache prevGraphics;
            public MeasureHelper prevHelper;
        }

        private DrawContext drawContext;

        CellFormat fixedFormat;

        IVisualElement fixedBackground;

        private ISheet sheet;
    }
}
