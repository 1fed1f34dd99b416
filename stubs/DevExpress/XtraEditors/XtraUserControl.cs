// Stand-in for DevExpress.XtraEditors.XtraUserControl (DevExpress WinForms): a UserControl whose
// Appearance colours are applied to it when their Use* option is set.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance = new AppearanceObject(ApplyAppearance);
        }

        public AppearanceObject Appearance { get; private set; }

        private void ApplyAppearance()
        {
            if (Appearance == null) return;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
        }
    }
}
