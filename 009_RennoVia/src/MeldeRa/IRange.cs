namespace MeldeRa
{
	/// <summary>
	/// Description of GridRange.

	/// </summary>
	public interface IRange
	{
        /// <summary>
        /// The range is computed for the Grid passed in, not stored in the object.
        /// </summary>
        GridRange GetRange(Grid p_grid);
	}
}
