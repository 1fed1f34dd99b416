using System.Collections;

namespace RennoVia.Controls.Common
{
	/// <summary>
	/// Collection that tells its owner when it is cleared and when an item goes in or out.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		public event CollectionClear Clearing;
		public event CollectionClear Cleared;
		public event CollectionChange Inserted;
		public event CollectionChange Removing;
		public event CollectionChange Removed;

		protected override void OnClear()
		{
			Clearing?.Invoke();
		}

		protected override void OnClearComplete()
		{
			Cleared?.Invoke();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			Inserted?.Invoke(index, value);
		}

		protected override void OnRemove(int index, object value)
		{
			Removing?.Invoke(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Removed?.Invoke(index, value);
		}
	}
}
