namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the margins: the default interface IVXPMargins, under the
    /// default interface's Guid. "new VXPMargins()" creates a VXPMarginsClass.
    /// </summary>
    [ComImport, Guid("6E66B1D6-A618-4F8D-9A4E-72FA0749DD9A"), CoClass(typeof(VXPMarginsClass))]
    public interface VXPMargins : IVXPMargins
    {
    }
}
