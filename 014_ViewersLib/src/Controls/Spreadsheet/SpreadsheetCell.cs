/*
 * Virtual grid cell whose view is a SpreadsheetView owned by the cell. Setting Sheet hands the
 * sheet to that view, which then draws headers and cell contents from it.
 */
using SourceGrid.Cells.Virtual;
using SourceGrid.Cells.Views;

namespace ViewersLib.Controls.Spreadsheet
{
    public class SpreadsheetCell : CellVirtual
    {
        public override IView View
        {
            get
            {
                return view;
            }
        }
        public ISheet Sheet
        {
            get
            {
                return view.Sheet;
            }
            set
            {
                view.Sheet = value;
            }
        }

        SpreadsheetView view = new SpreadsheetView();
    }
}
