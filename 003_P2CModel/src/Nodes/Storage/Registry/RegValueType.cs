/*
 * Registry value kinds numbered 1 to 10. From REG_MULTI_SZ on, these numbers differ from the
 * Windows API type codes, so those codes must be mapped rather than cast.
 */
namespace P2CModel.Nodes.Storage.Registry
{
    public enum RegValueType
    {
        REG_SZ = 1,
        REG_EXPAND_SZ = 2,
        REG_MULTI_SZ = 3,
        REG_DWORD_LITTLE_ENDIAN = 4,
        REG_QWORD_LITTLE_ENDIAN = 5,
        REG_DWORD_BIG_ENDIAN = 6,
        REG_BINARY = 7,
        REG_FULL_RESOURCE_DESCRIPTOR = 8,
        REG_RESOURCE_LIST = 9,
        REG_RESOURCE_REQUIREMENTS_LIST = 10
    }
}
