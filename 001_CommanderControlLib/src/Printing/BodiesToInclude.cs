/*
 * Five body choices, All through Rtf, valued 0 to 4 in declared order.
 */
namespace CommanderControlLib.Printing
{
    public enum BodiesToInclude
    {
        All,

        Any,

        Text,

        Html,

        Rtf
    }
}
