// Stand-in for mshtml.IHTMLDocument2 (Internet Explorer document interface): writes HTML into the document.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        void write(string text);
    }
}
