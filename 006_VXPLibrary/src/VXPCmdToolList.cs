namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the command tool list: the default interface IVXPCmdToolList, under the
    /// default interface's Guid. "new VXPCmdToolList()" creates a VXPCmdToolListClass.
    /// </summary>
    [ComImport, Guid("9EFC14EB-F333-42D7-9B33-50F8F699A0C9"), CoClass(typeof(VXPCmdToolListClass))]
    public interface VXPCmdToolList : IVXPCmdToolList
    {
    }
}
