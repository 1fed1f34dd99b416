/*
 * Declares a node's four timestamps as DateTimeCaster values. Also declares an internal container
 * contract that finds a types group node by id and an unallocated flag.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Types
{
    public interface IDatesProperty
    {
        DateTimeCaster CreationTime { get; }
        DateTimeCaster LastAccessTime { get; }
        DateTimeCaster LastModificationTime { get; }
        DateTimeCaster ChangeTime { get; }
    }

    interface ITypesContainerInterface: INode
	{
		TypesGroupNode GetGroupNodeById( int id, bool isUnallocated );
    }
}
