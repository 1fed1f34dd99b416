/*
 * Date kinds to choose among, with Any as zero, the default value.
 */
namespace P2CModel.Tasks.Helpers
{
	public enum DateType
	{
		Any = 0,
		Created,
		Modified,
		LastAccessed,
		Sent,
		Deleted,
		Received,
		Changed
	}
}
