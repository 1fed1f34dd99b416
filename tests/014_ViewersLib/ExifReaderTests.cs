using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ViewersLib.ExifLib;
using ViewersLib.Generic;
using Xunit;

namespace Security.Tests.ViewersLib
{
    public class ExifReaderTests
    {
        static void U16(MemoryStream s, int v) { s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void U32(MemoryStream s, uint v) { U16(s, (int)(v >> 16)); U16(s, (int)(v & 0xFFFF)); }
        static void Entry(MemoryStream s, int tag, int type, uint count, uint value) { U16(s, tag); U16(s, type); U32(s, count); U32(s, value); }

        /// <summary>
        /// A JPEG (drawn by GDI+) with an APP1 Exif block: big-endian TIFF, IFD0 with Make,
        /// Orientation and the Exif IFD pointer, the Exif IFD with ExposureTime. byteOrder "XX" spoils it.
        /// </summary>
        static byte[] Jpeg(string byteOrder = "MM")
        {
            MemoryStream tiff = new MemoryStream();
            tiff.Write(new[] { (byte)byteOrder[0], (byte)byteOrder[1] }, 0, 2); U16(tiff, 42); U32(tiff, 8);
            U16(tiff, 3);
            Entry(tiff, 0x010F, 2, 8, 50);
            Entry(tiff, 0x0112, 3, 1, 6u << 16);
            Entry(tiff, 0x8769, 4, 1, 58);
            U32(tiff, 0);
            tiff.Write(System.Text.Encoding.ASCII.GetBytes("TestCam\0"), 0, 8);
            U16(tiff, 1); Entry(tiff, 0x829A, 5, 1, 76); U32(tiff, 0);
            U32(tiff, 1); U32(tiff, 250);

            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bmp = new Bitmap(8, 8))
                bmp.Save(jpeg, ImageFormat.Jpeg);
            byte[] image = jpeg.ToArray();
            MemoryStream result = new MemoryStream();
            result.Write(image, 0, 2);
            result.WriteByte(0xFF); result.WriteByte(0xE1); U16(result, (int)tiff.Length + 8);
            result.Write(System.Text.Encoding.ASCII.GetBytes("Exif\0\0"), 0, 6);
            tiff.WriteTo(result);
            result.Write(image, 2, image.Length - 2);
            return result.ToArray();
        }

        [Fact]
        public void ExifOfAJpegComesBackAsReadOnlyPropertiesByCategory()
        {
            ICustomTypeDescriptor bag = new ExifReader(new MemoryStream(Jpeg())).GetPropertyBag();
            PropertyDescriptor[] props = bag.GetProperties().Cast<PropertyDescriptor>().ToArray();
            PropertyDescriptor make = props.Single(p => p.Name == "Equipment manufacturer");
            Assert.Equal("TestCam", make.GetValue(bag));
            Assert.Equal("Image", make.Category);
            Assert.True(make.IsReadOnly);
            Assert.Equal("6", props.Single(p => p.Name == "Orientation").GetValue(bag));
            PropertyDescriptor exposure = props.Single(p => p.Name == "Exposure time");
            Assert.Equal("1/250", exposure.GetValue(bag));
            Assert.Equal("EXIF", exposure.Category);
        }

        [Fact]
        public void NoExifGivesNoBagAndABrokenExifBlockFails()
        {
            MemoryStream plain = new MemoryStream();
            using (Bitmap bmp = new Bitmap(8, 8))
                bmp.Save(plain, ImageFormat.Jpeg);
            plain.Position = 0;
            ExifReader reader = new ExifReader(plain);
            Assert.Null(reader.GetPropertyBag());
            Assert.Empty(reader.GetProperties());

            Assert.Throws<GenericErrorException>(() => new ExifReader(new MemoryStream(Jpeg("XX"))));
        }
    }
}
