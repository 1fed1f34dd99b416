using System.Collections.Generic;

namespace CommanderControlLib.Controls.SettingsPages
{
    /// <summary>The code pages searched in: the available encodings against the selected ones; the defaults stay selected.</summary>
    public class CodePagePage : BaseListsPage
    {
        public CodePagePage()
        {
            List<string> available = new List<string>(Common.ResourceManager.GetEncodings());
            List<string> defaults = new List<string>(Common.ResourceManager.GetDefaultEncodings());
            foreach (string codePage in Common.Config.SelectedCodePages)
            {
                available.Remove(codePage);
                DataListViewItem item = new DataListViewItem(codePage);
                item.Movable = !defaults.Contains(codePage);
                listViewRigth.Items.Add(item);
            }
            foreach (string codePage in available)
                listViewLeft.Items.Add(new DataListViewItem(codePage));
        }

        public override string Title { get { return Common.ResourceManager.GetHeader("CodePagePage.Title"); } }
        public override string IconName { get { return "Options.codelocal"; } }

        public override void ApplyChanges()
        {
            List<string> codePages = new List<string>();
            foreach (DataListViewItem item in listViewRigth.Items)
                codePages.Add(item.Text);
            Common.Config.SelectedCodePages = codePages.ToArray();
        }
    }
}
