namespace CommanderControlLib.Controls
{
	/// <summary>
	/// The name is looked up in an image list when the view is shown.
	/// </summary>
	public interface IDockView
	{
		/// <summary>
		/// name of image for dynamic taken from imagelist
		/// </summary>
		string ImageName { get; }
	}
}
