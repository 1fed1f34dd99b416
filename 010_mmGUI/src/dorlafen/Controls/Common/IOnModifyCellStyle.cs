using Elegant.Grid;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Styles the cell of a column for the list item obj (e.g. its icon).
    /// </summary>
    public interface IOnModifyCellStyle
    {
        void OnModifyCellStyle(object obj, ModifyCellStyleEventArgs e);
    }
}
