/*
 * Pairs a storage's native pointer with its variant type as an int, built through Create.
 */
namespace P2CModel.NativeWrappers
{
	public struct VariantDescriptorInfo
	{
		public System.IntPtr pData;

		public int type;

		static public VariantDescriptorInfo Create( StorageWrapper storage )
		{
			return new VariantDescriptorInfo { pData = storage.Self, type = ( int )storage.VariantType };
		}
	}
}
