/*
 * Size units numbered 0 to 3, from Byte up to GigaByte.
 */
namespace P2CModel.Tasks.Storage
{
	public enum DataSizeType
	{
		Byte = 0,
		KiloByte = 1,
		MegaByte = 2,
		GigaByte = 3
	}
}
