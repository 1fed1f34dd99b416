using System;
using System.Windows.Forms;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// Disposable because it owns a ContextMenuStrip; dispose it when the node view goes.
    /// </summary>
    public interface IContextMenu : IDisposable
    {
        /// <summary>
        /// Gets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        ContextMenuStrip ContextMenu { get; }

        /// <summary>
        /// Gets the multi select items.
        /// </summary>
        /// <value>The multi select items.</value>
        ToolStripItem[] MultiSelectItems { get; }

        /// <summary>
        /// Gets or sets the multi select provider.
        /// </summary>
        /// <value>The multi select provider.</value>
        IMultiSelectProvider MultiSelectProvider { set; }
    }
}
