namespace dorlafen.Interfaces
{
    /// <summary>
    /// A TalleVio hash-set database opened by the data provider manager.
    /// </summary>
    public interface ITalleVioProvider
    {
    }
}
