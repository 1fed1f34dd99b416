using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;


namespace RennoVia.Controls.Common
{
	/// <summary>
	/// ResourceHelper helps to load embedded resources of the assembly
	/// </summary>
	public class ResourceHelper
	{
		/// <summary>
		/// Loads cursor stored in the embedded resource
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="cursorName">Cursor's name (includes namespaces)</param>
		/// <returns>A cursor</returns>
		static public Cursor LoadCursor(Type assemblyType, string cursorName)
		{
			Assembly asm = Assembly.GetAssembly(assemblyType);
			// Returns null when no resource has exactly this name, so the name must be the full
			// manifest name, namespace included and case matching.
			Stream strm = asm.GetManifestResourceStream(cursorName);
			return new Cursor(strm);
		}


		/// <summary>
		/// Load icon stored in the embedded resource
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="iconName">Icon's name (includes namespaces)</param>
		/// <returns>An icon</returns>
		static public Icon LoadIcon(Type assemblyType, string iconName)
		{
			Assembly asm = Assembly.GetAssembly(assemblyType);
			Stream strm = asm.GetManifestResourceStream(iconName);
			return new Icon(strm);        
		}


		/// <summary>
		/// Load icon stored in the embedded resource
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="iconName">Icon's name (includes namespaces)</param>
		/// <param name="iconSize">Icon size</param>
		/// <returns>An icon</returns>
		static public Icon LoadIcon(Type assemblyType, string iconName, Size iconSize)
		{
			Icon ico = LoadIcon(assemblyType, iconName);
			// Builds a new icon from the version inside ico that best fits iconSize.
			return new Icon(ico, iconSize);
		}


		/// <summary>
		/// Load image stored in the embedded resource
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="imageName">Image's name (includes namespaces)</param>
		/// <returns>An image</returns>
		static public Bitmap LoadBitmap(Type assemblyType, string imageName)
		{
			// The point is ignored here because makeTransparent is false.
			return LoadBitmap(assemblyType, imageName, false, new Point(0,0));
		}


		/// <summary>
		/// Load image stored in the embedded resource
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="imageName">Image's name (includes namespaces)</param>
		/// <param name="transparentPixel">Coordinates of the pixel whose color becomes transparent</param>
		/// <returns>An image</returns>
		static public Bitmap LoadBitmap(Type assemblyType, string imageName, Point transparentPixel)
		{
			return LoadBitmap(assemblyType, imageName, true, transparentPixel);
		}


		/// <summary>
		/// Loads bitmap strip.
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="imageName">Name of bitmap image inside assembly</param>
		/// <param name="imageSize">Size of the single image</param>
		/// <returns>ImageList of loaded strip</returns>
		static public ImageList LoadBitmapStrip(Type assemblyType, string imageName, Size imageSize)
		{
			return LoadBitmapStrip(assemblyType, imageName, imageSize, false, new Point(0, 0));
		}


		/// <summary>
		/// Loads bitmap strip.
		/// </summary>
		/// <param name="assemblyType">Any type from the assembly</param>
		/// <param name="imageName">Name of bitmap image inside assembly</param>
		/// <param name="imageSize">Size of the single image</param>
		/// <param name="transparentPixel">Coordinates of the pixel whose color becomes transparent</param>
		/// <returns>ImageList of loaded strip</returns>
		static public ImageList LoadBitmapStrip(Type assemblyType, string imageName, Size imageSize, Point transparentPixel)
		{
			return LoadBitmapStrip(assemblyType, imageName, imageSize, true, transparentPixel);
		}


		/// <summary>
		/// Protected method to load bitmap
		/// </summary>
		static protected Bitmap LoadBitmap(Type assemblyType, string imageName, bool makeTransparent, Point transparentPixel)
		{
			Assembly asm = Assembly.GetAssembly(assemblyType);
			Stream strm = asm.GetManifestResourceStream(imageName);
			// The stream is left open: a Bitmap created from a stream needs it for the bitmap's
			// whole lifetime.
			Bitmap bmp = new Bitmap(strm);
			if (makeTransparent)
			{
				// transparentPixel must lie inside the bitmap or GetPixel throws. Every pixel of
				// that colour becomes transparent, not only this one.
				Color color = bmp.GetPixel(transparentPixel.X, transparentPixel.Y);
				bmp.MakeTransparent(color);
			}

			return bmp;
		}



		/// <summary>
		/// Loads bitmap strip
		/// </summary>
		static protected ImageList LoadBitmapStrip(Type assemblyType, string imageName, Size imageSize, bool makeTransparent, Point transparentPixel)
		{
			ImageList imgList			= new ImageList();
			// ImageSize must be set before AddStrip, which cuts the strip into pieces of this
			// size. Example: a 64x16 strip with a 16x16 size gives four images.
			imgList.ImageSize			= imageSize;

			Assembly asm				= Assembly.GetAssembly(assemblyType);
			Stream strm					= asm.GetManifestResourceStream(imageName);
			Bitmap bmp					= new Bitmap(strm);
			if (makeTransparent)
			{
				Color color				= bmp.GetPixel(transparentPixel.X, transparentPixel.Y);
				bmp.MakeTransparent(color);
			}

			// The strip's width must be a multiple of ImageSize.Width and its height must equal
			// ImageSize.Height, otherwise AddStrip throws.
			imgList.Images.AddStrip(bmp);
			return imgList;
		}

	}
}
