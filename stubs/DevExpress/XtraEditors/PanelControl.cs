// Stand-in for DevExpress.XtraEditors.PanelControl (DevExpress WinForms): a Panel that shows
// Appearance.Image as its background and draws the border named by BorderStyles. It paints its own
// background colour (the control colour unless Appearance gives one), not its parent's.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            Appearance = new AppearanceObject(ApplyAppearance);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            BackColor = SystemColors.Control;
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = BorderStylesConverter.ToWinForms(value); }
        }

        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(false); }

        private void ApplyAppearance()
        {
            if (Appearance == null) return;
            if (Appearance.Image != null) BackgroundImage = Appearance.Image;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
        }
    }
}
