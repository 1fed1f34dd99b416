/*
 * Holds a cell range as start and end row and column indices, stored unchanged by the constructor
 * with no order or bounds check.
 */
namespace ViewersLib.Controls.Spreadsheet
{
    public class MergeArea
    {
        public int startRow;
        public int startColumn;
        public int endRow;
        public int endColumn;

        public MergeArea(int sr, int sc, int er, int ec)
        {
            this.startRow = sr;
            this.startColumn = sc;
            this.endRow = er;
            this.endColumn = ec;
        }
    }
}
