/*
 * Keeps an ordered list of Windows Forms controls in the List of CollectionWithEvents, with add,
 * insert, remove and lookup methods typed to Control.
 */
namespace RennoVia.Controls.Repeater {
	using System;
	using System.Windows.Forms;

	using RennoVia.Controls.Common;

	public class RowItems : CollectionWithEvents {
		public Control Add(Control value) {
			List.Add(value);
			return value;
		}

		/// <summary>
		/// Adds each control in array order through Add, so a control listed twice is added twice.
		/// </summary>
		public void AddRange(Control[] values) {
			foreach (Control value in values) {
				this.Add(value);
			}
		}

		public void Remove(Control value) {
			List.Remove(value);
		}

		public void Insert(int index, Control value) {
			List.Insert(index, value);
		}

		public bool Contains(Control value) {
			return(List.Contains(value));
		}

		public Control this[int index] 
		{	// Indexer to make strongly typed.
			get {
				// Both -1 and any position at or past Count give null instead of a lookup; for
				// example, with three controls, index 3 returns null.
				if (index == -1 || index>=Count) 
				{
					return(null);
				}
				return List[index] as Control;
			}
		}

		public Control this[string name] 
		{	// Indexer to make strongly typed.
			get {
				// Returns the first control whose Name matches exactly, so later controls with the
				// same name are never reached.
				foreach (Control ctrl in List)
				{
					if ( ctrl.Name == name)
					{
						return(ctrl);
					}
				}
				return null;
			}
		}

		public int IndexOf(Control value) {
			return(List.IndexOf(value));
		}
	}
}
