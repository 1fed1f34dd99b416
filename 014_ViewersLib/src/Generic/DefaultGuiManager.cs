/*
 * IGuiManager backed by this assembly's embedded resources. The constructor loads every manifest
 * resource under the images prefix with a listed extension into a dictionary. Each image is keyed
 * by the part of its name between the prefix and the extension. Strings come from a
 * ResourceManager on the base name in root. Lookups fall back instead of failing: an unknown image
 * gives the placeholder icon, and an unknown string or header gives the key back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ViewersLib.Controls.HtmlCtl;
using System.Reflection;
using System.Resources;
namespace ViewersLib.Generic
{
    class DefaultGuiManager :IGuiManager
    {
        #region Root
        const string root = "ViewersLib.Resources";
        #endregion
        #region private Assembly assembly;
        private Assembly assembly;
        #endregion
        #region private Image emptyImage;
        private Image emptyImage;
        #endregion
        #region private ResourceManager currentHeaderResources;
        private ResourceManager currentHeaderResources;
        #endregion
        #region private string imPrefix = "ViewersLib.Resources.Images.";
        private string imPrefix = "ViewersLib.Resources.Images.";
        #endregion
        #region private string emptyImageName = "ViewersLib.Resources.Images.noimage.ico";
        private string emptyImageName = "ViewersLib.Resources.Images.noimage.ico";
        #endregion
        #region private string[] imgExt = new string[]{".ico", ".cur", ".bmp", ".png", ".jpg", ".jpeg", ".gif"};
        private string[] imgExt = new string[]{".ico", ".cur", ".bmp", ".png", ".jpg", ".jpeg", ".gif"};
        #endregion
        #region private Dictionary<string, Image> images = new Dictionary<string, Image>();
        private Dictionary<string, Image> images = new Dictionary<string, Image>();
        #endregion

        #region public DefaultGuiManager()
        public DefaultGuiManager()
        {
            assembly = Assembly.GetExecutingAssembly();
            InitImages();
            InitResources();
        }
        #endregion
        #region private void InitResources()
        private void InitResources()
        {
            currentHeaderResources = new ResourceManager( root, assembly);
        }
        #endregion
        #region private void InitImages()
        private void InitImages()
        {
            assembly = Assembly.GetExecutingAssembly();
            string[] names = assembly.GetManifestResourceNames();

            // Loaded separately so GetImage has a fallback. It also matches the prefix and
            // extension, so it is stored under "noimage" as well.
            emptyImage = LoadImage( emptyImageName);

            foreach ( string name in names)
            {
                if ( name.StartsWith( imPrefix))
                {
                    // Example: "ViewersLib.Resources.Images.toolbar.open.png" gives ext ".png" and
                    // key "toolbar.open"; only the last dot splits off the extension.
                    string ext = name.Substring( name.LastIndexOf("."));
                    string iname = name.Substring( imPrefix.Length, name.Length - imPrefix.Length - ext.Length);
                    // The extension check is case-sensitive, so ".PNG" is skipped. Dictionary.Add
                    // throws on a repeated key, so two images that differ only in a listed
                    // extension would make construction fail.
                    if ( IsArgInArray( ext, imgExt))
                        images.Add( iname, LoadImage( name));
                }
            }
        }
        #endregion
        #region public Image GetImage( string name)
        public Image GetImage( string name)
        {
            Image _image;
            if ( images.TryGetValue( name, out _image))
                return _image;

            return emptyImage;
        }
        #endregion
        #region public string GetString( string name)
        /// <summary>
        /// ResourceManager.GetString returns null for an unknown key and throws when the resource
        /// set cannot be found. In both cases the name comes back unchanged.
        /// </summary>
        public string GetString( string name)
        {
            try
            {
                string _string = currentHeaderResources.GetString( name);
                return _string == null ? name : _string;
            }
            catch
            { return name; }
        }
        #endregion
        #region public void ProcessException( Exception ex)
        public void ProcessException( Exception ex)
        {
        }
        #endregion
        #region public string GetHeader( string name)
        /// <summary>
        /// Reads the same resource set, with the same fallback, as GetString.
        /// </summary>
        public string GetHeader( string name)
        {
            try
            {
                string _string = currentHeaderResources.GetString( name);
                return _string == null ? name : _string;
            }
            catch
            { return name; }
        }
        #endregion
        #region Private
        #region private bool IsArgInArray( object arg, object[] arr)
        /// <summary>
        /// A match needs the same runtime type and equal ToString text. An exception inside the
        /// loop, such as one from a null element, ends the search with false.
        /// </summary>
        private bool IsArgInArray( object arg, object[] arr)
        {
            Type _type = arg.GetType();
            try
            {
                foreach( object element in arr)
                    if ( _type == element.GetType() && arg.ToString() == element.ToString())
                        return true;
            }
            catch ( Exception)
            {}

            return false;
        }
        #endregion
        private Image LoadImage( string name)
        {
            return new Bitmap( assembly.GetManifestResourceStream( name));
        }
        #endregion
    }
}
