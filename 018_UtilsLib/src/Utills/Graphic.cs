/*
 * Size helpers for placing and scaling rectangles: centring one size inside another, fitting a
 * size into a box while keeping its aspect ratio, and scaling a size to a given height or width.
 * Results are integers, truncated where a double is involved. A Size counts as empty, and is
 * rejected, only when both width and height are zero.
 */
using System;

namespace UtilsLib.Utills
{
    public class Graphic
    {
        public static System.Drawing.Point GetCenterLocation(System.Drawing.Size sourceSize, System.Drawing.Size targetSize)
        {
            if (sourceSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "sourceSize");
            }

            if (targetSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "targetSize");
            }

            System.Drawing.Point res = new System.Drawing.Point(0, 0);

            // Halves are taken with integer division before subtracting. Source 800x600 and target
            // 200x100 give (400-100, 300-50) = (300, 250), and a target larger than the source
            // yields negative coordinates.
            res.X = (sourceSize.Width / 2) - (targetSize.Width / 2);
            res.Y = (sourceSize.Height / 2) - (targetSize.Height / 2);

            return res;
        }

        /// <summary>
        /// Вычисляет размер окна, в котором "targetSize" может быть помещен в "sourceSize"
        /// без искажения пропорций.
        /// </summary>
        public static System.Drawing.Size GetClipSize(System.Drawing.Size sourceSize, System.Drawing.Size targetSize)
        {
            if (sourceSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "sourceSize");
            }

            if (targetSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "targetSize");
            }

            System.Drawing.Size res = new System.Drawing.Size(0, 0);

            double scaleX = (double)sourceSize.Height / targetSize.Height;
            double scaleY = (double)sourceSize.Width / targetSize.Width;

            // scaleX holds the height ratio and scaleY the width ratio, and taking the smaller
            // keeps both dimensions inside the source. Source 800x600 and target 400x400 give
            // ratios 1.5 and 2, scale 1.5, and a result of 600x600.
            double scale = Math.Min(scaleX, scaleY);

            res.Height = (int)(targetSize.Height * scale);
            res.Width = (int)(targetSize.Width * scale);

            return res;
        }

        public static System.Drawing.Size FitByHeight(System.Drawing.Size targetSize, int length)
        {
            if (targetSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "targetSize");
            }

            if (length == 0)
            {
                throw new System.ArgumentException("length can't equal zero", "length");
            }

            System.Drawing.Size ret = new System.Drawing.Size(0, 0);

            double ratio = (double)targetSize.Height / targetSize.Width;

            ret.Height = length;
            // Width is length divided by the height/width ratio. Target 400x200 with length 100
            // gives ratio 0.5 and width 200, truncated toward zero.
            ret.Width = (int)(ret.Height / ratio);

            return ret;
        }

        public static System.Drawing.Size FitByWidth(System.Drawing.Size targetSize, int length)
        {
            if (targetSize.IsEmpty)
            {
                throw new System.ArgumentException("Size can't be empty", "targetSize");
            }

            if (length == 0)
            {
                throw new System.ArgumentException("length can't equal zero", "length");
            }

            System.Drawing.Size ret = new System.Drawing.Size(0, 0);

            double ratio = (double)targetSize.Height / targetSize.Width;

            ret.Width = length;
            // Height is length times the same ratio, so target 400x200 with length 100 gives
            // height 50. Only zero is rejected for length, not negative values.
            ret.Height = (int)(ret.Width * ratio);

            return ret;
        }
    }
}
