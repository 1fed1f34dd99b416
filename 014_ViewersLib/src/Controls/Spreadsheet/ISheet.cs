using System.Collections.Generic;

namespace ViewersLib.Controls.Spreadsheet
{
    /// <summary>
    /// One sheet of a workbook as the grid shows it: row 0 and column 0 are the headers.
    /// </summary>
    public interface ISheet
    {
        string Name { get; }
        int RowCount { get; }
        int ColumnCount { get; }
        IList<MergeArea> MergeAreas { get; }
        int GetRowHeight(int index);
        int GetColumnWidth(int index);
        void SetRowHeight(int index, int height);
        void SetColumnWidth(int index, int width);
        void GetCell(int column, int row, out string text, out string formula, out CellFormat format);
        void GetCell(int column, int row, out string text, out string formula, out CellFormat format, out string comment);
        void SetEntireCellTextVisible(int row, int col, bool visible);
        bool GetEntireCellTextVisible(int row, int col);
    }
}
