/*
 * Carries a repeater selection change: the repeater itself plus the newly and previously selected
 * rows, all set once by the constructor into public fields.
 */
using System.Windows.Forms;


namespace RennoVia.Controls.Repeater
{
	public class SelectedRepeaterItemChangedEventArgs
	{
		public RepeaterRow NewSelection;
		public RepeaterRow OldSelection;
		public Repeater Repeater;

		public SelectedRepeaterItemChangedEventArgs(Repeater repeater, RepeaterRow newSelection,
			RepeaterRow oldSelection)
		{
			this.NewSelection = newSelection;
			this.OldSelection = oldSelection;
			this.Repeater = repeater;
		}
	} 
}
