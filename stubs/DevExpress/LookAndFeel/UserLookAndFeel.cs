// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel (DevExpress WinForms): a plain holder of the skin
// settings a control was given; Windows Forms draws the controls in its own style.
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        public void SetFlatStyle()
        {
            Style = LookAndFeelStyle.Flat;
            UseDefaultLookAndFeel = false;
        }
    }
}
