using System;
using System.Drawing;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;

namespace CommanderControlLib.Wizards.NewCaseWizard
{
    /// <summary>
    /// Examiner details of a case (name, agency, address, phone, fax, e-mail, comments). Each edit
    /// goes straight into the InvestigatorInformation given by SetInvestigatorInformation; the page
    /// shows that object's values again whenever it is shown, so a name typed on another page
    /// appears here.
    /// </summary>
    public class AdditionalInfoPage : InteriorPage
    {
        private static readonly string[] labels =
            { "labelExaminerName", "labelAgencyCompany", "labelAddress", "labelPhone", "labelFax", "labelEmail", "labelComments" };
        private readonly TextBox[] boxes = new TextBox[labels.Length];
        private InvestigatorInformation info = new InvestigatorInformation();
        private bool loading;

        public AdditionalInfoPage()
        {
            Size = new Size(480, 300);
            Title = Common.ResourceManager.GetHeader("NewCaseWizard.AdditionalInfo.Title");
            Subtitle = Common.ResourceManager.GetHeader("NewCaseWizard.AdditionalInfo.Subtitle");
            for (int i = 0; i < labels.Length; i++)
            {
                int top = 72 + i * 26;
                Label label = new Label();
                label.Text = Common.ResourceManager.GetHeader("NewCaseWizard.AdditionalInfo." + labels[i]);
                label.Location = new Point(17, top + 3);
                label.Size = new Size(120, 16);
                TextBox box = new TextBox();
                box.Location = new Point(140, top);
                box.Size = new Size(317, 20);
                box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                box.TextChanged += delegate { if (!loading) Store(); };
                boxes[i] = box;
                Controls.Add(label);
                Controls.Add(box);
            }
            TextBox comments = boxes[labels.Length - 1];
            comments.Multiline = true;
            comments.ScrollBars = ScrollBars.Vertical;
            comments.Height = 50;
            comments.Anchor |= AnchorStyles.Bottom;
            VisibleChanged += delegate { if (Visible) Display(info); };
        }

        public void SetInvestigatorInformation(InvestigatorInformation information)
        {
            info = information;
            Display(info);
        }

        public InvestigatorInformation GetInvestigatorInformation()
        {
            Store();
            return info;
        }

        private void Display(InvestigatorInformation source)
        {
            loading = true;
            string[] values = { source.InvestigatorName, source.AgencyCompany, source.Address, source.Phone, source.Fax, source.Email, source.Comments };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = values[i];
            loading = false;
        }

        private void Store()
        {
            info.InvestigatorName = boxes[0].Text;
            info.AgencyCompany = boxes[1].Text;
            info.Address = boxes[2].Text;
            info.Phone = boxes[3].Text;
            info.Fax = boxes[4].Text;
            info.Email = boxes[5].Text;
            info.Comments = boxes[6].Text;
        }
    }
}
