/*
 * Declares a public NEMX class that has no members.
 */
namespace P2CModel.Nodes.Storage.NEMX
{
	public class NEMX_Config
	{
	}
}
