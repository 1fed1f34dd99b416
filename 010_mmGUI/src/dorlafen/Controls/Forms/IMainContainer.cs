using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// The host window of the views: its form, its open views by name, and the selection of the
    /// active view.
    /// </summary>
    public interface IMainContainer : ISelectedItemManager
    {
        Form MainForm { get; }
        event EventHandler HandleDestroyed;
        /// <summary>
        /// The open view of the given name as CType, or null when it is not open.
        /// </summary>
        CType GetOpenView<CType>(string name, bool setActive) where CType : class;
        void AddViewer(XtraUserControl control);
    }
}
