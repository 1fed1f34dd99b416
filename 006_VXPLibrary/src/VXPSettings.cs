namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the settings: the default interface IVXPSettings, under the
    /// default interface's Guid. "new VXPSettings()" creates a VXPSettingsClass.
    /// </summary>
    [ComImport, Guid("3065620A-F954-491E-B64C-0F75F186691D"), CoClass(typeof(VXPSettingsClass))]
    public interface VXPSettings : IVXPSettings
    {
    }
}
