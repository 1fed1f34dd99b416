using System;

namespace ViewersLib.Controls.Spreadsheet
{
    public interface IWorkbook : IDisposable
    {
        int SheetCount { get; }
        ISheet GetSheet(int index);
    }
}
