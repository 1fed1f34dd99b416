/*
 * Closes a docked content window when its header is double-clicked, and removes its own event
 * handlers once that window has closed. The constructor stores the content and subscribes to both
 * events. The double-click handler calls Close, and the FormClosed handler then unsubscribes.
 * Exceptions in either handler are passed to ExplorerManager.OnProcessException rather than thrown
 * out of the event.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;

using static CommanderControlLib.Common;
namespace CommanderControlLib.Controls
{
    internal class DockDblClickCloser
    {
        private readonly DockContent m_Content;


        protected virtual void TabStripControl_MouseDoubleClick(object sender, EventArgs e)
        {
            try
            {
                m_Content.Close();
            }
            catch (Exception exception)
            {
                ExplorerManager.OnProcessException(exception);
            }
        }

        private void HookEvents()
        {
            m_Content.HeaderDoubleClicked += TabStripControl_MouseDoubleClick;
            // Listening for FormClosed lets the instance detach both handlers from the content
            // after it closes.
            m_Content.FormClosed += m_Content_FormClosed;
        }

        private void UnhookEvents()
        {
            m_Content.HeaderDoubleClicked -= TabStripControl_MouseDoubleClick;
            m_Content.FormClosed -= m_Content_FormClosed;
        }

        public DockDblClickCloser(DockContent content)
        {
            m_Content = content;
            HookEvents();
        }

        void m_Content_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                UnhookEvents();
            }
            catch (Exception exception)
            {
                ExplorerManager.OnProcessException(exception);
            }
        }
    }
}
