namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// These share their names with the delegates in RennoVia.Controls.Common, but they are
	/// separate types and cannot be assigned to each other.
	/// </summary>
	public delegate void CollectionClear();
	public delegate void CollectionChange(int index,object value);
}
