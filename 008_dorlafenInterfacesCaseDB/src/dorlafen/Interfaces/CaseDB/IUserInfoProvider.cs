namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// The open case, told that the user's information in it changed.
    /// </summary>
    public interface IUserInfoProvider
    {
        void SetChangedUserInfo(bool changed);
    }
}
