namespace MeldeRa
{
	using System;

	/// <summary>
	/// Grid cell position located by a search, column first.
	/// </summary>
	public struct ItemSearchResult
	{
		/// <summary>
		/// Index of column of item found by search
		/// </summary>
		public int Column;
        
		/// <summary>
		/// Index of row of item found by search
		/// </summary>
		public int Row;
        
		/// <summary>
		/// Arguments are column then row, matching the field order.
		/// </summary>
		public ItemSearchResult(int column, int row)
		{
			this.Column = column;
			this.Row = row;
		}
	}
    
}
