using System.Collections.Generic;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>Report page of chat databases: which to include, the message properties shown, pictures.</summary>
    public class ChatDBEvidencesPage : ReportIncludePage
    {
        private readonly CheckBox checkBoxIncludePictures;

        public ChatDBEvidencesPage()
            : base("ReportsWizard.ChatDBEvidencesPage.",
                new[] { "labelChatDBToInclude", "radioButtonChatAll", "radioButtonChatChecked", "radioButtonChatDontInclude" },
                "labelProperties",
                new[] { "Properties.Trillian.MessageFrom", "ReportsWizard.ChatDBEvidencesPage.PropertyTo",
                        "Properties.Trillian.message time", "ReportsWizard.ChatDBEvidencesPage.PropertyReceived",
                        "Properties.Hello.message text" })
        {
            checkBoxIncludePictures = AddCheckBox("checkBoxIncludePictures");
        }

        public bool ChatIncludeHelloPicture { get { return checkBoxIncludePictures.Checked; } }
        public List<string> ChatPropertiesToAdd { get { return CheckedProperties(); } }

        public override void LoadSettings()
        {
            if (reportWizard.ReportSettings == null)
                return;
            LoadInclude(reportWizard.ReportSettings.IncludeChat, reportWizard.ReportSettings.ChatPropertiesToAdd);
            checkBoxIncludePictures.Checked = reportWizard.ReportSettings.ChatIncludeHelloPicture;
        }
    }
}
