using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    /// <summary>Lotus Notes (NSF) options: user name for unread marks, quota, missing views, Lotus dates.</summary>
    public class NSFPageControl : UserControl
    {
        public Label labelNSFUserName = new Label();
        public TextBox textBoxNSFUserName = new TextBox();
        public CheckBox checkBoxNSFRemoveDBQuotaLimit = new CheckBox();
        public CheckBox checkBoxNSFCreateMisView = new CheckBox();
        public CheckBox checkBoxNSFUseLotus = new CheckBox();

        public NSFPageControl()
        {
            Size = new Size(310, 150);
            labelNSFUserName.Name = "labelNSFUserName";
            checkBoxNSFRemoveDBQuotaLimit.Name = "checkBoxNSFRemoveDBQuotaLimit";
            checkBoxNSFCreateMisView.Name = "checkBoxNSFCreateMisView";
            checkBoxNSFUseLotus.Name = "checkBoxNSFUseLotus";
            Control[] controls = { labelNSFUserName, textBoxNSFUserName, checkBoxNSFRemoveDBQuotaLimit, checkBoxNSFCreateMisView, checkBoxNSFUseLotus };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Location = new Point(10, 10 + i * 26);
                controls[i].Size = new Size(290, 22);
                controls[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            Controls.AddRange(controls);
            Common.GetHeaderFromResources("NEMXPage.", new Control[] { labelNSFUserName, checkBoxNSFRemoveDBQuotaLimit, checkBoxNSFCreateMisView, checkBoxNSFUseLotus });
        }
    }
}
