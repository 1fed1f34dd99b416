// Stand-in for AxSHDocVw.AxWebBrowser (the Internet Explorer ActiveX control, which Mono cannot host): a
// control that shows the text of its document read-only. Navigate loads about:blank or a local file into
// its document and, once loaded, reports an empty status text; ranges of the document select and scroll
// in the shown text.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using mshtml;

namespace AxSHDocVw
{
    public class AxWebBrowser : Control, ISupportInitialize
    {
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, HideSelection = false };
        private HTMLDocumentClass document;

        public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;

        public AxWebBrowser()
        {
            Controls.Add(view);
            document = new HTMLDocumentClass(text => view.Text = text, Select);
        }

        public AxHost.State OcxState { get; set; }

        public object Document
        {
            get { return document; }
        }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            string html = "";
            if (URL != "about:blank")
            {
                Uri uri = new Uri(URL, UriKind.RelativeOrAbsolute);
                html = File.ReadAllText(uri.IsAbsoluteUri ? uri.LocalPath : URL);
            }
            document.Load(html);
            StatusTextChange?.Invoke(this, new DWebBrowserEvents2_StatusTextChangeEvent(""));
        }

        private void Select(int start, int length, bool scroll)
        {
            view.Select(start, length);
            if (scroll)
                view.ScrollToCaret();
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
