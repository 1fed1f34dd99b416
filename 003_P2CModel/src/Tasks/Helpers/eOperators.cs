namespace P2CModel.Tasks.Helpers
{
    /// <summary>
    /// How a date filter joins the filters before it; stored by number.
    /// </summary>
    public enum eOperators
    {
        And,
        Or,
        AndNot,
        OrNot
    }
}
