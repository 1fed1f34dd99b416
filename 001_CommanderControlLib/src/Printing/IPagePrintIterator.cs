using System;
using System.Drawing.Printing;

namespace CommanderControlLib.Printing
{
    /// <summary>
    /// Prints data page by page, keeping an offset within the current item.
    /// </summary>
    internal interface IPagePrintIterator : IDisposable
    {
        /// <summary>
        /// The offset is where printing starts, as handed back by newInpageOffset.
        /// </summary>
        void Init(int offset);

        /// <returns>True - if page was printed. false - if data is over.</returns>
        bool PrintPage(PrintPageEventArgs e, out int newInpageOffset);
    }
}
