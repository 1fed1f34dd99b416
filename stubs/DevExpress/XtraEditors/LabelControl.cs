// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress WinForms): a Label that takes its font,
// colour and alignment from Appearance and sizes itself unless AutoSizeMode is None.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;
        private BorderStyles borderStyle = BorderStyles.Default;

        public LabelControl()
        {
            Appearance = new AppearanceObject(ApplyAppearance);
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>With tool tips on, text that does not fit ends in an ellipsis and shows whole in a tip.</summary>
        public bool ShowToolTips { get { return AutoEllipsis; } set { AutoEllipsis = value; } }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = BorderStylesConverter.ToWinForms(value); }
        }

        private void ApplyAppearance()
        {
            if (Appearance == null) return;
            if (Appearance.Font != null) Font = Appearance.Font;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            TextAlign = Appearance.TextOptions.ToContentAlignment();
        }
    }
}
