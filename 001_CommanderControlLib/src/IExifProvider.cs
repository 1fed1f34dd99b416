using System.ComponentModel;
using System.IO;

namespace CommanderControlLib
{
    /// <summary>
    /// Reads the EXIF data of a picture stream as properties (the properties panel's EXIF tab).
    /// </summary>
    public interface IExifProvider
    {
        ICustomTypeDescriptor GetExifProperties(Stream stream);
    }
}
