// Stand-in for DevExpress.XtraBars.Docking2010.Views (DevExpress WinForms): the document of a document
// view, the view's document list, and the document events with their arguments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument
    {
        internal BaseDocument(Control control) { Control = control; }
        public Control Control { get; private set; }
    }

    public class BaseDocumentCollection : ReadOnlyCollection<BaseDocument>
    {
        internal BaseDocumentCollection(IList<BaseDocument> list) : base(list) { }
    }

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; private set; }
    }

    public class DocumentCancelEventArgs : CancelEventArgs
    {
        public DocumentCancelEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; private set; }
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    /// <summary>Where a right click hit: a document (its tab) or none, and whether on the tab strip.</summary>
    public class BaseViewHitInfo
    {
        internal BaseViewHitInfo(BaseDocument document, bool inHeader)
        {
            Document = document;
            Info = new ViewHitInfo(inHeader);
        }

        public BaseDocument Document { get; private set; }
        public ViewHitInfo Info { get; private set; }
    }

    public class ViewHitInfo
    {
        internal ViewHitInfo(bool inHeader) { InHeader = inHeader; }
        public bool InHeader { get; private set; }
    }

    /// <summary>Raised before the view's context menu opens; Cancel keeps it closed.</summary>
    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(BaseViewHitInfo hitInfo) { HitInfo = hitInfo; }
        public BaseViewHitInfo HitInfo { get; private set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
