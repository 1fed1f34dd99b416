/*
 * Declares a closing callback; a handler can set Cancel to refuse closing.
 */
using System.ComponentModel;

namespace RennoVia.Controls.WindowContainer
{
	public delegate void ClosingEvent(System.ComponentModel.CancelEventArgs e);
}
