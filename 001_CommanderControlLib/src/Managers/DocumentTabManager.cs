/*
 * Hosts a DevExpress tabbed document view inside the user control passed to the constructor, and
 * applies a named skin to its docking controller. ShowDocument reuses the tab that already holds a
 * given control, or adds a new non-floating tab, and then brings that tab forward. Activating,
 * adding or closing a document all raise the one ActiveDocumentChanged event, passing on the
 * view's own arguments. Before a document closes, its control can do its own cleanup through
 * IDocumentContent.
 */
using System;
using System.Linq;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010;
using System.Windows.Forms;
using System.Drawing;
using CommanderControlLib.Controls;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars;

namespace CommanderControlLib.Managers
{
    public class DocumentTabManager
    {
        private DocumentManager documentManager = new DocumentManager();
        private TabbedView tabbedView = new TabbedView();
        private BarAndDockingController barAndDockingController = new BarAndDockingController();

        public event DocumentEventHandler ActiveDocumentChanged;

        public DocumentTabManager(UserControl baseUserControl)
        {
            InitDocumentManager(baseUserControl);

            tabbedView.DocumentClosing += new DocumentCancelEventHandler(OnTabbedView_DocumentClosing);
            // Three different view events feed one handler, so subscribers cannot tell which of
            // them fired and should read ActiveDocument instead.
            tabbedView.DocumentActivated += new DocumentEventHandler(OnActiveDocumentChanged);
            tabbedView.DocumentAdded += new DocumentEventHandler(OnActiveDocumentChanged);
            tabbedView.DocumentClosed += new DocumentEventHandler(OnActiveDocumentChanged);
            tabbedView.PopupMenuShowing += new PopupMenuShowingEventHandler(OnPopupMenuShowing);
        }

        #region [.public methods.]
        public void ShowDocument(Control control)
        {
            Document doc = null;

            // Matches by reference, so calling this again with the same control instance finds its
            // existing tab rather than opening a second one.
            foreach (BaseDocument tempDoc in tabbedView.Documents)
            {
                if (tempDoc.Control == control) {
                    doc = (Document)tempDoc;
                    break;
                }
            }

            if (doc == null)
            {
                doc = (Document)tabbedView.AddDocument(control);
                // Turning off floating keeps the document docked in the tab strip.
                doc.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;

                // A tab gets an icon only when its control implements IDockView and has a non-null
                // ImageName; the icon is resized to 16x16 and converted to a bitmap for the tab
                // header.
                if (control is IDockView && ((IDockView)control).ImageName != null)
                {
                    doc.Image = new Icon(Common.ImageKeeper.GetIcon(((IDockView)control).ImageName), new Size(16, 16)).ToBitmap();
                }
            }

            // Runs for both found and newly added documents, so showing a control that is already
            // open just brings its tab forward.
            tabbedView.Controller.Select(doc);
            tabbedView.Controller.Activate(doc);
        }

        public void CloseAllDocuments()
        {
            tabbedView.Controller.CloseAll();
        }

        public void CloseDocument(BaseDocument document)
        {
            tabbedView.Controller.Close(document);
        }

        public Document GetDocumentByControl(Control control)
            {
            // Returns null when no tab hosts the control.
            foreach (BaseDocument doc in Documents)
            {
                if (doc.Control == control)
                    {
                    return (Document)doc;
                }
            }

            return null;
        }

        public void ActivateDocument(Document document)
        {
            // A null document is ignored without error.
            if (document != null)
                {
                tabbedView.Controller.Select(document);
                tabbedView.Controller.Activate(document);
            }
        }
        #endregion

        #region [.private methods.]
        void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            try
        {
                // The menu is allowed only when a hit was recorded outside both any document and
                // the tab header; right-clicking a tab or the header cancels it.
                if (e.HitInfo != null && e.HitInfo.Document == null && !e.HitInfo.Info.InHeader)
                        {
                    e.Cancel = false;
                }
                    else
                    {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Reports the exception instead of letting it escape the UI event.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        void OnTabbedView_DocumentClosing(object sender, DocumentCancelEventArgs e)
        {
            // Controls that do not implement IDocumentContent close with no callback. e.Cancel is
            // never set here, so this handler never stops a close.
            IDocumentContent content = e.Document.Control as IDocumentContent;

            if (content != null)
            {
                content.CloseDocument();
            }
        }

        void OnActiveDocumentChanged(object sender, DocumentEventArgs e)
        {
            // The null check keeps the event from throwing when nobody has subscribed.
            if (ActiveDocumentChanged != null)
            {
                ActiveDocumentChanged(sender, e);
            }
        }
     
        void InitDocumentManager(UserControl baseUserControl)
        {
            documentManager.ContainerControl = baseUserControl;
            documentManager.View = tabbedView;
            documentManager.BarAndDockingController = barAndDockingController;
                
            // The default and XP themes are switched off so that the skin style and skin name set
            // below take effect.
            barAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            barAndDockingController.LookAndFeel.UseWindowsXPTheme = false;
            barAndDockingController.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            barAndDockingController.LookAndFeel.SkinName = "P2C_Docking";
        }
        #endregion
               
        #region [.properties.]
        public BaseDocument ActiveDocument
        {
            get { return tabbedView.ActiveDocument; }
        }

        public BaseDocumentCollection Documents
        {
            get { return tabbedView.Documents; }
        }
        #endregion
    }
}
