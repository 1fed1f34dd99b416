/*
 * Numeric executor ids. Values 8 to 23 are unassigned, and the parameter ids start at 24.
 */
namespace P2CModel.Tasks.Helpers
{
	public enum ExecutorIds
	{
		exIdNEMX = 1,
		exIdChat = 2,
		exIdFS = 3,
		exIdIE = 4,
		exIdReg = 5,
		exIdFullTextSearch = 6,
		exIdFilePropertyStorageSearch = 7,

		exSearchAreaParams = 24,
		exFileTypesSearchParams = 25,
	}
}
