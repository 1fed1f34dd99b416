/*
 * Small option enums for deleted-file prompts, font size and time conversion; some members are
 * aliases sharing one value.
 */
namespace P2CModel.Model
{
    public enum DeletedFileReSearching
    {
        Yes,
        No,
        Cancel
    }

    public enum FontSizeType : byte
    {
        Small = 100,
        Medium = 125,
        Large = 150
    }

    public enum TimeConvertionType
    {
        Local,
        GTM,
        UserDefined,
        // The names 001's search controls use.
        LocalToUtc = Local, UtcOnly = GTM, PrefferedToUtc = UserDefined
    }
}
