/*
 * Holds a group id and a count as two plain integers.
 */
namespace dorlafen.Interfaces.CaseDB
{
    public class GroupCount
    {
        public int GroupId;
        public int Count;
    }
}
