using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    /// <summary>GroupWise options: map message ids, fill both sent and received, build an HTML body.</summary>
    public class GroupWisePageControl : UserControl
    {
        public CheckBox checkBoxGroupWiseMap = new CheckBox();
        public CheckBox checkBoxPopulateBothSendAndRecieved = new CheckBox();
        public CheckBox checkBoxCreateHtmlBody = new CheckBox();

        public GroupWisePageControl()
        {
            Size = new Size(310, 100);
            checkBoxGroupWiseMap.Name = "checkBoxGroupWiseMap";
            checkBoxPopulateBothSendAndRecieved.Name = "checkBoxPopulateBothSendAndRecieved";
            checkBoxCreateHtmlBody.Name = "checkBoxCreateHtmlBody";
            Control[] controls = { checkBoxGroupWiseMap, checkBoxPopulateBothSendAndRecieved, checkBoxCreateHtmlBody };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Location = new Point(10, 10 + i * 26);
                controls[i].Size = new Size(290, 22);
                controls[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            Controls.AddRange(controls);
            Common.GetHeaderFromResources("NEMXPage.", controls);
        }
    }
}
