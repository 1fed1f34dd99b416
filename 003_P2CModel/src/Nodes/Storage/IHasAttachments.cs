/*
 * Declares a single read-only flag telling whether attachments are present.
 */
namespace P2CModel.Nodes.Storage
{
    public interface IHasAttachments
    {
        bool HasAttachments { get;}
    }
}
