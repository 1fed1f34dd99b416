using System.Collections;

namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// The pages of a wizard in their Next/Back order; tells its owner when it is cleared.
	/// </summary>
	public class WizardPageCollection : CollectionBase
	{
		public event CollectionClear Cleared;

		public IWizardPage this[int index]
		{
			get { return (IWizardPage)List[index]; }
		}

		public int Add(IWizardPage page)
		{
			return List.Add(page);
		}

		public void Remove(IWizardPage page)
		{
			List.Remove(page);
		}

		public int IndexOf(IWizardPage page)
		{
			return List.IndexOf(page);
		}

		protected override void OnClearComplete()
		{
			Cleared?.Invoke();
		}
	}
}
