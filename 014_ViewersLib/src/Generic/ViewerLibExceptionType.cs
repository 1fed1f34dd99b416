namespace ViewersLib.Generic
{
    /// <summary>
    /// Error kinds that ConverterLib's GetExceptionType returns.
    /// </summary>
    public enum ViewerLibExceptionType
    {
        Unknown = 0,
        GenericError = 1,
        IncorrectFormat = 2,
        IncorrectArgs = 3,
        NotSupported = 4,
        PasswordProtected = 5
    }
}
