namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Detected type numbers that the model tests by name; the engine reports 0 for data whose
    /// type it could not tell.
    /// </summary>
    public enum SubType
    {
        TYPE_UNKNOWN = 0
    }
}
