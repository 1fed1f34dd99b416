/*
 * Callback signature carrying a single URL string for a document.
 */
namespace CommanderControlLib.Views
{
	public delegate void ChangeDocumentURLDelegate(string url);
}
