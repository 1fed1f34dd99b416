namespace BraviDex
{
	/// <summary>
	/// What the controls of this library need from the program: the texts of its messages and
	/// headers, and a place to report the errors they catch.
	/// </summary>
	public interface IResourceManager
	{
		dorlafen.Interfaces.Gui.IResourceManager LanguareManager { get; }
		IErrorObserver ErrorObserver { get; }
	}
}
