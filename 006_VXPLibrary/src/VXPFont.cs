namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the font: the default interface IVXPFont, under the
    /// default interface's Guid. "new VXPFont()" creates a VXPFontClass.
    /// </summary>
    [ComImport, Guid("F198AD96-11AB-4CBB-B1DA-E6893AD7D2C1"), CoClass(typeof(VXPFontClass))]
    public interface VXPFont : IVXPFont
    {
    }
}
