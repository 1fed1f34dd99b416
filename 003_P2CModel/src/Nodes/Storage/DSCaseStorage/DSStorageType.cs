/*
 * Storage kinds, with Unknown as zero, the default; iOS aliases IPhoneBackup.
 */
namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    public enum DSStorageType
    {
        Unknown,
        IPhoneBackup,
        DSCase,
        iOS = IPhoneBackup
    }
}
