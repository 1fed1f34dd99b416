namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Values are signs, so a rotation can be multiplied by the value to get its direction.
    /// </summary>
    public enum RotationType
    {
		// ReSharper disable once InconsistentNaming
        Clockwise = 1,
		// ReSharper disable once InconsistentNaming
        CounterClockwise = -1
    }
}
