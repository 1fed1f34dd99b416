/*
 * Exposes one sheet of a native workbook through ConverterLib.dll calls, turning each returned
 * error pointer into a managed exception via ViewerLibException.Dispatch. Row and column 0 form a
 * fixed header of constant size, so grid indices are shifted down by one for native calls, counts
 * are reported one higher, and native merge areas are shifted up by one. Row heights and column
 * widths are fetched lazily, scaled by workbook type and cached, with 0 marking an entry not yet
 * fetched. Reading RowCount or ColumnCount grows those caches, and the constructor does this
 * before any size is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Controls.Spreadsheet.Xls
{
	public class XlsSheet : ISheet
	{
		/// <summary>
		/// Fixed-size boolean grid indexed by column, then row; writes outside it are ignored and
		/// reads outside it return false.
		/// </summary>
		private class _2DTable
		{

			private bool[,] _2dArr;
			private int _xmax;
			private int _ymax;

			public int DimX { get { return _xmax; } }
			public int DimY { get { return _ymax; } }

            public _2DTable(int xSize, int ySize)
			{
				_2dArr = new bool[xSize,ySize];
				_xmax = xSize;
				_ymax = ySize;
			}

			public void SetValue(int x, int y, bool val)
			{
				if((x >= 0) && (x < _xmax) && (y >= 0) && (y < _ymax))
					_2dArr[x,y] = val;
			}

			public bool GetValue(int x, int y)
			{
				if((x >= 0) && (x < _xmax) && (y >= 0) && (y < _ymax))
					return _2dArr[x,y];
				else
					return false;
			}
		}

		const int minColWidth = 20;
		const int minRowHeight = 10;
		const int FixedColumnWidth = 40;
		const int FixedRowHeight = 20;
		const int XlsxWbType = 8;
		const int XlsWbType = 5;


        /// <summary>
        /// Sized from ColumnCount and RowCount at construction, so cells beyond those counts always
        /// read as not fully visible.
        /// </summary>
        private _2DTable cellTextVisibleCahce;

		IntPtr self;
		int sheetNumber;
		XlsWorkbook workbook;
		/// <summary>
		/// Cached widths and heights indexed by grid position, where 0 means not fetched yet;
		/// ColumnCount and RowCount pad them with zeros.
		/// </summary>
		readonly List<int> cacheColWidth = new List<int>();
		readonly List<int> cacheRowHeight = new List<int>();
		readonly MergeAreaReceiver mergeReceiver = new MergeAreaReceiver();

		/// <summary>
		/// Workbook type code from the constructor; XlsxWbType selects the XLSX scaling factors in
		/// GetColumnWidth and GetRowHeight.
		/// </summary>
		int wbType;

		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetRowCount(IntPtr wbPtr, int sheetNumber, out int result);
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetColumnCount(IntPtr wbPtr, int sheetNumber, out int result);
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetColumnWidth(IntPtr wbPtr, int sheetNumber, int index, out int result);
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetRowHeight(IntPtr wbPtr, int sheetNumber, int index, out int result); 
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetSheetName(IntPtr wbPtr, int sheetNumber, StringReceiverHandler handler);
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetMergeAreas(IntPtr wbPtr, int sheetNumber, MergeAreaReceiveHandler handler);
		[DllImport("ConverterLib.dll")]
		static extern IntPtr xlsGetCell(IntPtr wbPtr, int sheetNumber, int row, int column, 
							 CellDataCallback handler);



		/// <summary>
		/// Row and column are swapped into the table's column-first order.
		/// </summary>
		public void SetEntireCellTextVisible(int row, int col, bool visible)
		{
			cellTextVisibleCahce.SetValue(col, row, visible);
		}
	
		public bool GetEntireCellTextVisible(int row, int col)
		{
			return cellTextVisibleCahce.GetValue(col, row);
		}

		public IList<MergeArea> MergeAreas
		{
			get
			{
				return mergeReceiver.Merges;
			}
		}

		public int RowCount
		{ 
			get
			{
				int result = 0;
				ViewerLibException.Dispatch(xlsGetRowCount(self, sheetNumber, out result));
				// Adds one row for the fixed header row at index 0, then pads the height cache
				// with zeros so every index up to the count is valid.
				result++;
				if(cacheRowHeight.Count < result)
				{
					for(int i = cacheRowHeight.Count; i < result; i++)
					{
						cacheRowHeight.Add(0);
					}
				}
				
				return result;
			}
		}

		public int ColumnCount
		{
			get
			{
				int result;
				ViewerLibException.Dispatch(xlsGetColumnCount(self, sheetNumber, out result));
				// Same header offset and cache padding as RowCount, applied to columns.
				result++;
				if(cacheColWidth.Count < result)
				{
					for(int i = cacheColWidth.Count; i < result; i++)
					{
						cacheColWidth.Add(0);
					}
				}
				return result;
			}
		}

		public string Name 
		{
			get 
			{ 
				using (UniStringReceiver receiver = new UniStringReceiver())
				{
					ViewerLibException.Dispatch(xlsGetSheetName(self, sheetNumber, receiver.ReceiveHandler));
					return receiver.String;
				}
			}
		}

		/// <summary>
		/// Heights below minRowHeight are raised to it, so a set entry is never 0 and is not
		/// fetched again; the index must already lie within the cache grown by RowCount.
		/// </summary>
		public void SetRowHeight(int index, int height)
		{
			height = height < minRowHeight ? minRowHeight : height;
			cacheRowHeight[index] = height;
		}

		/// <summary>
		/// Widths below minColWidth are raised to it, with the same cache rules as SetRowHeight.
		/// </summary>
		public void SetColumnWidth(int index, int width)
		{
			width = width < minColWidth ? minColWidth : width;
			cacheColWidth[index] = width;
		}

		public int GetColumnWidth(int index)
		{
			int buf = 0;
			// Index 0 is the header column with a constant width; other columns map to native
			// column index-1. The native width is multiplied by 8 for XLSX and by 5 otherwise, so
			// 10 becomes 80 or 50, and the result is cached.
			if(index!=0)
			{
				if(cacheColWidth[index] != 0)
					buf = cacheColWidth[index];
				else
				{
					ViewerLibException.Dispatch(xlsGetColumnWidth(self, sheetNumber, index-1, out buf));

					if(wbType == XlsxWbType) // XLSX
						buf*=8;
					else
						buf*=5;

					cacheColWidth[index] = buf;
				}
			}
			else
				buf = FixedColumnWidth;
			return buf;
		}

		public int GetRowHeight(int index)
		{
			int buf = 0;
			// Rows follow the same scheme: header height at index 0, native row index-1, and a
			// factor of 1.6 (truncated) for XLSX or 2 otherwise, so 15 becomes 24 or 30.
			if(index != 0)
			{
				if(cacheRowHeight[index] != 0)
					buf = cacheRowHeight[index];
				else
				{
					ViewerLibException.Dispatch(xlsGetRowHeight(self, sheetNumber, index-1, out buf));

					if(wbType == XlsxWbType) // XLSX
						buf= (int)(buf*1.6);
					else
						buf*=2;

					cacheRowHeight[index] = buf;
				}
			}
			else
				buf = FixedRowHeight;
			return buf; 
		}

		delegate void CellDataCallback([MarshalAs(UnmanagedType.LPWStr)]string text,
			[MarshalAs(UnmanagedType.LPWStr)]string comment, int format);

		/// <summary>
		/// Grid column and row are shifted to native zero-based indices. The callback stores text,
		/// comment and format index in locals, which are read after xlsGetCell returns. The formula
		/// output stays empty, and a format index outside the workbook's FormatTable gives a null
		/// format.
		/// </summary>
		public void GetCell(int column, int row, out string text, out string formula, out CellFormat format, out string comment)
		{
			formula = string.Empty;
			format = null;
			text = string.Empty;
			string text_ = string.Empty;
			string formula_ = string.Empty;
			int format_ = 0;

			CellDataCallback handler = (text__, comment__, format__) =>
			{
				text_ = text__;
				formula_ = comment__;
				format_ = format__;
			};

			ViewerLibException.Dispatch(xlsGetCell(self, sheetNumber, row-1, column-1, handler));
			text = text_;
			comment = formula_;
			//format
			int nFormat = format_;
			if(nFormat >= 0 && nFormat < workbook.FormatTable.Count)
				format = workbook.FormatTable[nFormat];
			else
				format = null;
		}

		/// <summary>
		/// Works like the overload above, but returns no comment.
		/// </summary>
		public void GetCell(int column, int row, out string text, out string formula, out CellFormat format)
		{
			formula = string.Empty;
			format = null;
			text = string.Empty;
			
			string text_ = string.Empty;
			string formula_ = string.Empty;
			int format_ = 0;

			CellDataCallback handler = (text__, comment__, format__) =>
				{
					text_ = text__;
					formula_ = comment__;
					format_ = format__;
				};

			ViewerLibException.Dispatch(xlsGetCell(self, sheetNumber, row - 1, column - 1, handler));
			text = text_;
			//format
			int nFormat = format_;
			if (nFormat >= 0 && nFormat < workbook.FormatTable.Count)
				format = workbook.FormatTable[nFormat];
			else
				format = null;
		}


		public XlsSheet(IntPtr nativeWorkbook, int sheetNumber_, XlsWorkbook parentWorkbook, int type)
		{
			workbook = parentWorkbook;
			self = nativeWorkbook;
			sheetNumber = sheetNumber_;
            wbType = type;
		    // Reading the counts here also sizes the width and height caches before any size
		    // lookup.
		    cellTextVisibleCahce = new _2DTable(ColumnCount, RowCount);

            // Merge areas are collected once, at construction.
            ViewerLibException.Dispatch(xlsGetMergeAreas(self, sheetNumber, mergeReceiver.ReceiveHandler));
		}


		internal delegate void MergeAreaReceiveHandler(int fr, int lr, int fc, int lc);

		internal class MergeAreaReceiver
		{
			readonly List<MergeArea> merges = new List<MergeArea>();

			readonly MergeAreaReceiveHandler handler;

			public MergeAreaReceiver()
			{
				handler = (fr, lr, fc, lc) =>
					{
						// Native bounds are zero-based first and last rows and columns, each
						// shifted by one for the header; rows 0-1 and columns 2-3 become rows 1-2
						// and columns 3-4.
						merges.Add(new MergeArea(fr + 1, fc + 1, lr + 1, lc + 1));
					};
			}

			public MergeAreaReceiveHandler ReceiveHandler
			{
				get
				{
					return handler;
				}
			}

			public IList<MergeArea> Merges
			{
				get
				{
					return merges;
				}
			}
		}
	}
}
