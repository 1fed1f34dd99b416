// Stand-in for mshtml.HTMLDocumentClass (Internet Explorer document): keeps the HTML loaded or written; its
// body's text is that HTML without tags and with entities decoded. Text ranges work on the body's text;
// selecting one selects it in the browser that shows the document.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace mshtml
{
    public class HTMLDocumentClass : IHTMLDocument2
    {
        private string html = "";
        private readonly Action<string> shown;
        private readonly Action<int, int, bool> selected;

        public HTMLDocumentClass(Action<string> shown, Action<int, int, bool> selected)
        {
            this.shown = shown;
            this.selected = selected;
        }

        public object body
        {
            get { return new Body(this); }
        }

        internal string Text
        {
            get { return WebUtility.HtmlDecode(Regex.Replace(html, "<[^<>]*>", "")); }
        }

        public void write(string text)
        {
            html += text;
            shown(Text);
        }

        // Replaces the whole document, as loading a page does.
        internal void Load(string page)
        {
            html = "";
            write(page);
        }

        private class Body : IHTMLBodyElement
        {
            private readonly HTMLDocumentClass doc;
            public Body(HTMLDocumentClass doc) { this.doc = doc; }
            public IHTMLTxtRange createTextRange() { return new TxtRange(doc, 0, doc.Text.Length); }
        }

        private class TxtRange : IHTMLTxtRange
        {
            private readonly HTMLDocumentClass doc;
            private int start, end;

            public TxtRange(HTMLDocumentClass doc, int start, int end)
            {
                this.doc = doc; this.start = start; this.end = end;
            }

            // Flags: 4 matches case, 1 searches backwards from the range's end; count caps the characters searched.
            public bool findText(string String, int count, int Flags)
            {
                string text = doc.Text;
                int len = Math.Min(end - start, Math.Max(count, 0));
                StringComparison cmp = (Flags & 4) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                int at = (Flags & 1) != 0
                    ? (len < String.Length ? -1 : text.LastIndexOf(String, end - 1, len, cmp))
                    : text.IndexOf(String, start, len, cmp);
                if (String.Length == 0 || at < 0)
                    return false;
                start = at;
                end = at + String.Length;
                return true;
            }

            public int moveStart(string Unit, int Count)
            {
                int old = start;
                start = Math.Max(0, Math.Min(doc.Text.Length, start + Count));
                end = Math.Max(end, start);
                return start - old;
            }

            public int moveEnd(string Unit, int Count)
            {
                int old = end;
                end = Math.Max(0, Math.Min(doc.Text.Length, end + Count));
                start = Math.Min(start, end);
                return end - old;
            }

            public void setEndPoint(string how, IHTMLTxtRange SourceRange)
            {
                TxtRange src = (TxtRange)SourceRange;
                int point = how.EndsWith("ToEnd") ? src.end : src.start;
                if (how.StartsWith("Start")) start = point; else end = point;
            }

            public string getBookmark() { return start + ":" + end; }

            public bool moveToBookmark(string Bookmark)
            {
                string[] parts = Bookmark.Split(':');
                start = int.Parse(parts[0]);
                end = int.Parse(parts[1]);
                return true;
            }

            public void select() { doc.selected(start, end - start, false); }

            public void scrollIntoView(bool fStart) { doc.selected(start, end - start, true); }
        }
    }
}
