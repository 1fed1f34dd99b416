/*
 * Operators for combining query terms, with And as zero and a negated form of each.
 */
namespace P2CModel.Tasks.Helpers
{
	public enum Operator
	{
		And = 0,
		Or,
		And_Not,
		Or_Not
	}
}
