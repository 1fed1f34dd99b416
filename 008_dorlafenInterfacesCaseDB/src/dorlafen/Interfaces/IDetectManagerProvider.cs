namespace dorlafen.Interfaces
{
    /// <summary>
    /// A node whose children are detected by a detect manager it owns.
    /// </summary>
    public interface IDetectManagerProvider
    {
        IDetectManager DetectManager { get; }
    }
}
