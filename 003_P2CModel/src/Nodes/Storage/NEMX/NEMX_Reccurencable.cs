/*
 * Contract for an NEMX item that reports whether it recurs.
 */
namespace P2CModel.Nodes.Storage.NEMX
{
    public interface NEMX_Reccurencable
    {
        bool IsRecurence { get; }
    }
}
