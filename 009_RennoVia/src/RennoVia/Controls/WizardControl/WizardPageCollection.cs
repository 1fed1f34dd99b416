using RennoVia.Controls.Common;

namespace RennoVia.Controls.WizardControl
{
	/// <summary>
	/// The pages of a WizardPageControl in order. -1 and indexes from Count up give no page.
	/// </summary>
	public class WizardPageCollection : CollectionWithEvents
	{
		public WizardPage this[int index]
		{
			get { return index == -1 || index >= Count ? null : (WizardPage)List[index]; }
		}

		public int Add(WizardPage page)
		{
			return List.Add(page);
		}

		public int IndexOf(WizardPage page)
		{
			return List.IndexOf(page);
		}
	}
}
