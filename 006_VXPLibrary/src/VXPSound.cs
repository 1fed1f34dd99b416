namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the sound: the default interface IVXPSound, under the
    /// default interface's Guid. "new VXPSound()" creates a VXPSoundClass.
    /// </summary>
    [ComImport, Guid("17E963F7-B9C7-400F-8945-A0C4664DCF89"), CoClass(typeof(VXPSoundClass))]
    public interface VXPSound : IVXPSound
    {
    }
}
