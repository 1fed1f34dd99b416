/*
 * Reads EXIF metadata from an image stream with ExifReader and returns it as a property bag,
 * serving both the viewer interface and the model interface.
 */
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;

using ViewersLib.ExifLib;

namespace CommanderControlLib
{
    public class ExifProvider : IExifProvider, P2CModel.Model.IExifProvider
    {
        #region IExifProvider Members

        public ICustomTypeDescriptor GetExifProperties( Stream stream )
        {
            ExifReader er = new ViewersLib.ExifLib.ExifReader( stream );
            return er.GetPropertyBag();
        }

        #endregion
    }
}
