namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// A physical drive offered as evidence: its device path (\\.\PHYSICALDRIVEn) and a
    /// description.
    /// </summary>
    public class PhysicalDriveInfo
    {
        public string Name;
        public string Info;

        public override string ToString()
        {
            return Name;
        }
    }
}
