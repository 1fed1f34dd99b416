namespace dorlafen.Interfaces
{
    /// <summary>
    /// Runs type and thumbnail detection over the items a view shows.
    /// </summary>
    public interface IDetectManager
    {
        void StartDetection(bool createThumbnails);
        void StopDetection();
    }
}
