/*
 * Draws version and info text onto a splash image and shows the result as a layered window with
 * per-pixel transparency. CreateParams adds the layered style that UpdateFormDisplay relies on.
 * UpdateFormDisplay borrows the screen DC and a memory DC, and frees both in its finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Model;

namespace CommanderControlLib.Forms
{
    public class TransparentSplashForm : Form
    {
        protected void UpdateFormDisplay(Image backgroundImage, string version, Point versionPosition,
                                         string infoLabel, Point infoPosition)
        {
            IntPtr screenDc = API.GetDC(IntPtr.Zero);
            IntPtr memDC    = API.CreateCompatibleDC(screenDc);
            IntPtr hBitmap  = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;

            try
            {
                // The text is drawn into the caller's image itself, so each call adds to what
                // earlier calls drew.
                using(Graphics g = Graphics.FromImage(backgroundImage))
                using(Font _font = new Font("Microsoft Sans Serif", 9.75F))
                using(SolidBrush _brush = new SolidBrush(Color.Gray))
                {
                    g.DrawString(version, _font, _brush, versionPosition.X, versionPosition.Y);
                    g.DrawString(infoLabel, _font, _brush, infoPosition.X, infoPosition.Y);

                    using(Bitmap bmp = new Bitmap(backgroundImage))
                    {
                        // A fully transparent background colour keeps the image's own alpha in the
                        // GDI bitmap.
                        hBitmap = bmp.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = API.SelectObject(memDC, hBitmap);

                        Size bmpSize = bmp.Size;
                        Point bmpPoint = new Point(0, 0);
                        Point position = new Point(Left, Top);
                        API.BLENDFUNCTION blend = new API.BLENDFUNCTION();
                        blend.BlendOp = 0;
                        blend.BlendFlags = 0;
                        blend.SourceConstantAlpha = 255;
                        // AlphaFormat 1 together with flag 2 below makes Windows use each pixel's
                        // alpha, and constant alpha 255 leaves those values unscaled.
                        blend.AlphaFormat = 1;

                        API.UpdateLayeredWindow(Handle, screenDc, ref position, ref bmpSize, memDC, ref bmpPoint, 0, ref blend, 2);
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures go to the model's exception handler instead of reaching the caller.
                Model.MainModel.OnProcessException(ex);
            }
            finally
            {
                API.ReleaseDC(IntPtr.Zero, screenDc);
                if (hBitmap != IntPtr.Zero)
                {
                    // The old bitmap is selected back first so that the new one is no longer
                    // selected into the DC when it is deleted.
                    API.SelectObject(memDC, hOldBitmap);
                    API.DeleteObject(hBitmap);
                }

                API.DeleteDC(memDC);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // 0x80000 is WS_EX_LAYERED, which UpdateLayeredWindow requires.
                p.ExStyle = p.ExStyle | 0x80000;
                return p;
            }
        }
    }
}
