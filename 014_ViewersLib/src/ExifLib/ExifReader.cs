/*
 * Reads metadata from an image stream through a native callback and exposes it three ways: raw
 * category names, raw properties, and a PropertyTree of read-only entries. The constructor wraps
 * the stream, keeps the callback delegate in a field and calls GetFileMetadataClb; the native side
 * passes back a byte buffer, which ExifPropReceiveFn parses with ReadString. Category and property
 * names are translated through the IGuiManager before they go into the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;
using UtilsLib.PropertyUtils;

namespace ViewersLib.ExifLib
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 0)]
    public struct ExifProperty
    {
        /// <summary>
        /// Zero-based index into the category list that the callback reads before the properties.
        /// </summary>
        public int categoryId;
        public string name;
        public string value;
    }

    /// <summary>
    /// Class reads exif-data from jpeg-file and stores it as PropertyTree.
    /// </summary>
    public class ExifReader
    {
        /// <summary>
        /// The constructor checks only for retFail; retNoData is accepted without an error.
        /// </summary>
        private enum RetCode : uint
        {
            retOk = 0,
            retNoData = 1,
            retFail = 0xFFFFFFFF
        }

        private delegate void ExifPropReceiveFnDelegate(IntPtr data, int size);

        private ExifPropReceiveFnDelegate exifPropReceiveDelegate;
        private List<ExifProperty> exifProperties = new List<ExifProperty>();
        private List<string> exifCategories = new List<string>();
        private PropertyTree propertyBag;
        private IGuiManager guiManager;

        [DllImport("ConverterLib.dll", EntryPoint = "GetFileMetadataClb")]
        private static extern RetCode GetFileMetadataClb(IntPtr nativeExifStream, ExifPropReceiveFnDelegate propCallback);

        public ExifReader(Stream input)
            : this(input, new DefaultGuiManager())
        {
        }

        public ExifReader(Stream input, IGuiManager guiManager)
        {
            this.guiManager = guiManager;
            // Held in a field so the delegate object stays reachable while native code may call
            // it.
            exifPropReceiveDelegate = new ExifPropReceiveFnDelegate(this.ExifPropReceiveFn);
            using (CsStreamWrapper wrapper = new CsStreamWrapper(input))
            {
                if (GetFileMetadataClb(wrapper.NativeViewerStream, exifPropReceiveDelegate) == RetCode.retFail)
                {
                    // Throws only on retFail; if the callback never ran, propertyBag stays null
                    // and GetPropertyBag returns null.
                    throw new GenericErrorException(IntPtr.Zero, "Error loading EXIF metadata");
                }
            }
        }

        public PropertyBag GetPropertyBag() { return propertyBag; }
        public List<ExifProperty> GetProperties() { return exifProperties; }
        public List<string> GetCategories() { return exifCategories; }

        /// <summary>
        /// Read string from data stream (string length + string itself)
        /// </summary>
        /// <param name="rd">BinaryReader uses it to read bytes</param>
        ///
        private string ReadString(BinaryReader rd)
        {
            // Reads a four-byte little-endian length, then that many ASCII bytes; for example 03
            // 00 00 00 followed by the bytes of "abc" gives "abc", while a zero or negative length
            // returns an empty string without reading further.
            int strLen = rd.ReadInt32();
            if (strLen > 0)
            {
                return Encoding.ASCII.GetString(rd.ReadBytes(strLen));
            }
            return string.Empty;
        }

        /// <summary>
        /// Exif properties receiving callback function
        /// </summary>
        /// <param name="data">pointer to the native data buffer</param>
        /// <param name="size">size of the data</param>
        ///
        private void ExifPropReceiveFn(IntPtr data, int size)
        {
            // Copy data to managed array
            byte[] safeArray = new byte[size];
            // The buffer holds an int32 category count and that many strings, then an int32
            // property count and, for each property, an int32 category index followed by name and
            // value strings.
            Marshal.Copy(data, safeArray, 0, size);
            List<string> categories = new List<string>();
            propertyBag = new PropertyTree();
            using (MemoryStream ms = new MemoryStream(safeArray))
            {
                using (BinaryReader rd = new BinaryReader(ms))
                {
                    // Read categories
                    int categoriesCount = rd.ReadInt32();
                    for (int i = 0; i < categoriesCount; i++)
                    {
                        string category = this.ReadString(rd);

                        exifCategories.Add(category);
                        // exifCategories keeps the raw names while this local list holds the
                        // translated ones in the same order, so categoryId can index it.
                        categories.Add(guiManager.GetString(category));
                    }
                    // Read exif properties
                    categoriesCount = rd.ReadInt32();
                    // The same variable now holds the property count; a zero or negative count
                    // adds nothing.
                    if (categoriesCount > 0)
                    {
                        for (int i = 0; i < categoriesCount; i++)
                        {
                            ExifProperty exifProp = new ExifProperty();
                            exifProp.categoryId = rd.ReadInt32();
                            exifProp.name = this.ReadString(rd);
                            exifProp.value = this.ReadString(rd);

                            exifProperties.Add(exifProp);

                            string name = guiManager.GetString(exifProp.name);
                            Type nameType = name.GetType();
                            // A categoryId outside the categories read above makes the list index
                            // throw inside the callback.
                            PropertySpec propSpec = new PropertySpec(
                                name, nameType, categories[exifProp.categoryId],
                                string.Empty, exifProp.value);
                            propSpec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                            propertyBag.Properties.Add(propSpec);
                        }
                    }
                }
            }
        }
    }
}
