// Stand-in for DevExpress.XtraEditors.Controls.BorderStyles (DevExpress WinForms) and its mapping to the
// WinForms border.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    internal static class BorderStylesConverter
    {
        public static System.Windows.Forms.BorderStyle ToWinForms(BorderStyles style)
        {
            switch (style)
            {
                case BorderStyles.NoBorder: return System.Windows.Forms.BorderStyle.None;
                case BorderStyles.Style3D: return System.Windows.Forms.BorderStyle.Fixed3D;
                default: return System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }
}
