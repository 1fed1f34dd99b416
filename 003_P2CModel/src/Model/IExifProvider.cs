/*
 * Declares building an ICustomTypeDescriptor of properties read from a Stream.
 */
using System.ComponentModel;
using System.IO;

namespace P2CModel.Model
{
    public interface IExifProvider
    {
        ICustomTypeDescriptor GetExifProperties(Stream stream);
    }
}
