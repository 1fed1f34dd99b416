// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress WinForms): a Button taking its colours from
// Appearance (where the Use* option is set; a skin draws its own border, so the border colour counts only
// where the look-and-feel is no skin) and placing its image by ImageLocation.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;

        public SimpleButton()
        {
            Appearance = new AppearanceObject(ApplyAppearance);
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.Default ? ContentAlignment.MiddleLeft
                    : (ContentAlignment)(1 << (((int)value - 1) / 3 * 4 + ((int)value - 1) % 3));
            }
        }

        private void ApplyAppearance()
        {
            if (Appearance == null) return;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBorderColor && LookAndFeel.Style != LookAndFeelStyle.Skin)
            {
                FlatStyle = FlatStyle.Flat;
                if (Appearance.BorderColor.A != 0) FlatAppearance.BorderColor = Appearance.BorderColor;
                FlatAppearance.BorderSize = Appearance.BorderColor.A == 0 ? 0 : 1;
            }
        }
    }
}
