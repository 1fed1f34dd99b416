// Stand-in for mshtml.IHTMLTxtRange (Internet Explorer text range): a stretch of the body's text that
// finds text in itself, moves its ends, selects and scrolls to itself, and saves and restores its place.
namespace mshtml
{
    public interface IHTMLTxtRange
    {
        bool findText(string String, int count, int Flags);
        int moveStart(string Unit, int Count);
        int moveEnd(string Unit, int Count);
        void setEndPoint(string how, IHTMLTxtRange SourceRange);
        string getBookmark();
        bool moveToBookmark(string Bookmark);
        void select();
        void scrollIntoView(bool fStart);
    }
}
