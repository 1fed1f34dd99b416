using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CommanderControlLib.Images
{
    /// <summary>
    /// Keeps the program's icons and images by name. The named images of the program are not
    /// shipped, so each named image or icon is a blank placeholder of its list's size; images
    /// that the model reads from evidence (AddNativeImage) are decoded and kept under a key made
    /// from their data. The small and large icon lists hold the same keys at the same indices.
    /// </summary>
    public class ImageKeeper : IImageKeeper
    {
        private readonly object sync = new object();
        private readonly ImageList smallIconsList = CreateList(16);
        private readonly ImageList largeIconsList = CreateList(32);
        private readonly ImageList checkBoxesIconsList = CreateList(16);
        private readonly ImageList plusMinusImagesList = CreateList(16);
        private readonly Dictionary<string, Image> images = new Dictionary<string, Image>();
        private readonly Dictionary<string, Icon> icons = new Dictionary<string, Icon>();

        public ImageKeeper()
        {
            foreach (string name in new string[] { "checkbox", "checkbox_checked", "checkbox_grayed" })
                checkBoxesIconsList.Images.Add(name, Blank(16));
            foreach (string name in new string[] { "plus", "minus" })
                plusMinusImagesList.Images.Add(name, Blank(16));
        }

        private static ImageList CreateList(int size)
        {
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(size, size);
            return list;
        }

        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size, PixelFormat.Format32bppArgb);
        }

        private static Image Scale(Image image, int size)
        {
            Bitmap result = Blank(size);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(image, 0, 0, size, size);
            return result;
        }

        public ImageList SmallIconsList { get { return smallIconsList; } }

        public ImageList LargeIconsList { get { return largeIconsList; } }

        public ImageList CheckBoxesIconsList { get { return checkBoxesIconsList; } }

        public ImageList PlusMinusImagesList { get { return plusMinusImagesList; } }

        public Image GetImage(string name)
        {
            lock (sync)
            {
                Image image;
                if (!images.TryGetValue(name, out image))
                {
                    image = Blank(16);
                    images[name] = image;
                }
                return image;
            }
        }

        public Image GetImageEx(string name)
        {
            return GetImage(name);
        }

        public Icon GetIcon(string name)
        {
            lock (sync)
            {
                Icon icon;
                if (!icons.TryGetValue(name, out icon))
                {
                    using (Bitmap bitmap = Blank(32))
                        icon = Icon.FromHandle(bitmap.GetHicon());
                    icons[name] = icon;
                }
                return icon;
            }
        }

        public int GetIconIndex(string name)
        {
            lock (sync)
            {
                EnsureKey(name, null, null);
                return smallIconsList.Images.IndexOfKey(name);
            }
        }

        public int GetIconIndexLarge(string name)
        {
            lock (sync)
            {
                EnsureKey(name, null, null);
                return largeIconsList.Images.IndexOfKey(name);
            }
        }

        /// <summary>
        /// Adds the key to both lists (small and large at one index) unless it is there already.
        /// </summary>
        private bool EnsureKey(string key, Image small, Image large)
        {
            if (string.IsNullOrEmpty(key) || smallIconsList.Images.ContainsKey(key))
                return false;
            SyncronizeImageLists();
            smallIconsList.Images.Add(key, small != null ? Scale(small, 16) : Blank(16));
            largeIconsList.Images.Add(key, large != null ? Scale(large, 32) : small != null ? Scale(small, 32) : Blank(32));
            return true;
        }

        public string AddNativeImage(byte[] imageData, ref bool added)
        {
            string key;
            using (MD5 md5 = MD5.Create())
                key = "native_" + BitConverter.ToString(md5.ComputeHash(imageData)).Replace("-", "");
            lock (sync)
            {
                if (smallIconsList.Images.ContainsKey(key))
                {
                    added = false;
                    return key;
                }
                using (MemoryStream stream = new MemoryStream(imageData))
                using (Image image = Image.FromStream(stream))
                    added = EnsureKey(key, image, null);
            }
            return key;
        }

        public void AddNativeIconBig(string key, byte[] imageData)
        {
            lock (sync)
            {
                using (MemoryStream stream = new MemoryStream(imageData))
                using (Image image = Image.FromStream(stream))
                {
                    if (!EnsureKey(key, null, image))
                        largeIconsList.Images[largeIconsList.Images.IndexOfKey(key)] = Scale(image, 32);
                }
            }
        }

        /// <summary>
        /// Gives each list every key of the other, at the same index, so an item's image index is
        /// valid in both views.
        /// </summary>
        public void SyncronizeImageLists()
        {
            lock (sync)
            {
                for (int i = largeIconsList.Images.Count; i < smallIconsList.Images.Count; i++)
                    largeIconsList.Images.Add(smallIconsList.Images.Keys[i], Scale(smallIconsList.Images[i], 32));
                for (int i = smallIconsList.Images.Count; i < largeIconsList.Images.Count; i++)
                    smallIconsList.Images.Add(largeIconsList.Images.Keys[i], Scale(largeIconsList.Images[i], 16));
            }
        }
    }
}
