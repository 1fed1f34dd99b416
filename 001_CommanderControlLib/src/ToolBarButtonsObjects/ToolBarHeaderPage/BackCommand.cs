/*
 * Header-page Back button that passes clicks to the explorer manager's back navigation and keeps
 * its enabled state in step with the current document. Its constructor subscribes to
 * UpdateNavigateButtons, so each time that event fires with a DocumentContainer the button reads
 * the navigation flags from that document again.
 */
using System;
using CommanderControlLib.Forms;
using CommanderControlLib.Views;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;
using P2CModel.Tasks.Storage;
using System.Windows.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the Back Command</summary>
    public class BackCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.Back";
        private static string btnImage = "Ribbon.HelpPage.TabBack.png";

        ///<summary> Constructor </summary>
        public BackCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            Common.ExplorerManager.UpdateNavigateButtons += DockContentChanged;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnBackCommandClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void DockContentChanged(DocumentContainer doc)
        {
            try
            {
                // Without a document or its view there is nothing to navigate, so the button is
                // disabled. Otherwise ChechNavigateButtons fills the three flags, which start
                // false because ref arguments must be assigned first. Only the back flag is used
                // here.
                if (doc != null && doc.View != null)
                {
                    bool back = false;
                    bool next = false;
                    bool clearHistory = false;

                    doc.ChechNavigateButtons(ref back, ref next, ref clearHistory);

                    Enabled = back;
                }
                else
                {
                    Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the flags goes to the explorer manager and leaves the
                // previous enabled state unchanged.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
