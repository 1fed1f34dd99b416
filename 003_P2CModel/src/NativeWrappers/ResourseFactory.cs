/*
 * Picks the wrapper class for a native resource from the variant descriptor's type code and passes
 * on the descriptor's data pointer and owner wrapper.
 */
using P2CModel.Sessions;

namespace P2CModel.NativeWrappers
{
    public class ResourseFactory
    {
        public static ResourceWrapper BuildResourse(VariantDescriptorInfo vd, ResourceWrapper owner)
        {
            switch ((VariantType)vd.type)
            {
                case VariantType.vtStream:
                    return new StreamWrapper(vd.pData, owner);
                case VariantType.vtRandomStream:
                    return new RandomStreamWrapper(vd.pData, owner);
                // Both storage type codes map to one wrapper class, and the type code is passed on
                // so it can tell them apart.
                case VariantType.vtStorage:
                case VariantType.vtInputStorage:
                    return new StorageWrapper(vd.pData, owner, (VariantType)vd.type);
                // Any other type code gets the plain base wrapper.
                default:
                    return new ResourceWrapper(vd.pData, owner);
            }
        }
    }
}
