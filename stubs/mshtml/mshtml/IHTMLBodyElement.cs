// Stand-in for mshtml.IHTMLBodyElement (Internet Explorer body element): gives a text range over the body.
namespace mshtml
{
    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }
}
