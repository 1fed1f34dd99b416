/*
 * Callback signature that passes a newly selected language as a string.
 */
namespace CommanderControlLib.Controls
{
	public delegate void SelectLanguageChangedDelegate(string language);
}
