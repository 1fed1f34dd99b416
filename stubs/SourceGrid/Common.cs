// Stand-in for SourceGrid's positions, ranges and enums (SourceGrid grid library): a cell position, an
// inclusive rectangular range of cells, lists of ranges and the grid's exception.
using System;
using System.Collections.Generic;
using DevAge.Drawing;

namespace SourceGrid
{
    public enum AutoSizeMode { None = 0, EnableAutoSize = 1 }
    public enum CellResizeMode { None = 0, Height = 1, Width = 2, Both = 3 }
    public enum TrimmingMode { None, Char, Word }

    public class SourceGridException : Exception
    {
        public SourceGridException(string message) : base(message) { }
    }

    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);
        public int Row, Column;

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public static bool operator ==(Position a, Position b) { return a.Row == b.Row && a.Column == b.Column; }
        public static bool operator !=(Position a, Position b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Position && (Position)obj == this; }
        public override int GetHashCode() { return Row * 7919 + Column; }
    }

    /// <summary>
    /// Cells from Start to End, both included.
    /// </summary>
    public struct Range
    {
        public Position Start, End;

        public Range(Position start, Position end)
        {
            Start = start;
            End = end;
        }

        public Range(int startRow, int startCol, int endRow, int endCol)
            : this(new Position(startRow, startCol), new Position(endRow, endCol)) { }

        public int RowsCount { get { return End.Row - Start.Row + 1; } }
        public int ColumnsCount { get { return End.Column - Start.Column + 1; } }

        public bool Contains(Position p)
        {
            return p.Row >= Start.Row && p.Row <= End.Row && p.Column >= Start.Column && p.Column <= End.Column;
        }

        public bool Contains(Range r) { return Contains(r.Start) && Contains(r.End); }
    }

    public class RangeCollection : List<Range> { }

    /// <summary>
    /// Ranges inside fixed bounds, looked up by the position they contain.
    /// </summary>
    public class QuadTreeRangesList
    {
        readonly Range bounds;
        readonly List<Range> ranges = new List<Range>();

        public QuadTreeRangesList(Range bounds) { this.bounds = bounds; }

        public void Add(Range range)
        {
            if (range.RowsCount < 1 || range.Start.Row < bounds.Start.Row || range.End.Row > bounds.End.Row)
                throw new SourceGridException("Invalid rows count");
            if (range.ColumnsCount < 1 || range.Start.Column < bounds.Start.Column || range.End.Column > bounds.End.Column)
                throw new SourceGridException("Invalid columns count");
            ranges.Add(range);
        }

        public Range? GetFirstIntersectedRange(Position position)
        {
            foreach (Range r in ranges)
                if (r.Contains(position))
                    return r;
            return null;
        }
    }

    public struct CellContext
    {
        public CellContext(GridVirtual grid, Position position)
        {
            Grid = grid;
            Position = position;
        }

        public GridVirtual Grid { get; set; }
        public Position Position { get; set; }
    }

    public class RangePaintEventArgs : EventArgs
    {
        public RangePaintEventArgs(GraphicsCache graphicsCache, Range drawingRange)
        {
            GraphicsCache = graphicsCache;
            DrawingRange = drawingRange;
        }

        public GraphicsCache GraphicsCache { get; private set; }
        public Range DrawingRange { get; private set; }
    }
}
