// Stand-in for Elegant.Grid's SafeDataRow (third-party grid, not available here): a System.Data.DataRow
// whose values are read and written under one lock, released by Dispose.
using System;

namespace Elegant.Grid
{
    public sealed class SafeDataRow : IDisposable
    {
        private System.Data.DataRow row;
        private readonly bool ownsRow;

        /// <summary>
        /// ownsRow: Dispose also removes the row from its table when it was added there.
        /// </summary>
        public SafeDataRow(System.Data.DataRow row, bool ownsRow)
        {
            this.row = row;
            this.ownsRow = ownsRow;
        }

        public object this[int index]
        {
            get { lock (this) return row[index]; }
            set { lock (this) row[index] = value; }
        }

        public object this[string columnName]
        {
            get { lock (this) return row[columnName]; }
            set { lock (this) row[columnName] = value; }
        }

        public object this[System.Data.DataColumn column]
        {
            get { lock (this) return row[column]; }
            set { lock (this) row[column] = value; }
        }

        public object[] ItemArray
        {
            get { lock (this) return row.ItemArray; }
        }

        public static implicit operator System.Data.DataRow(SafeDataRow safeRow)
        {
            return safeRow == null ? null : safeRow.row;
        }

        public void Dispose()
        {
            lock (this)
            {
                if (ownsRow && row != null && row.RowState != System.Data.DataRowState.Detached)
                    row.Table.Rows.Remove(row);
                row = null;
            }
        }
    }
}
