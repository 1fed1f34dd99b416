using System;

namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Arguments of the events of a sub-button item.
	/// </summary>
	public class SubButtonItemEventArgs : EventArgs
	{
	}
}
