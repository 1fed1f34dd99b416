namespace P2CModel.Tasks.Helpers
{
    /// <summary>
    /// Which date of an item a date filter tests; stored by number.
    /// </summary>
    public enum eTypesOfDates
    {
        AnyDate,
        Created,
        Modified,
        LastAccessed,
        LastChanges,
        Deleted,
        Sent,
        Received
    }
}
