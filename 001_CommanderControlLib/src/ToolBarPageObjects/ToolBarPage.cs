using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    /// <summary>
    /// The ribbon page that shows a BasePage: its caption and its groups. A group listed twice is
    /// placed once.
    /// </summary>
    public class ToolBarPage : RibbonPage
    {
        public ToolBarPage(BasePage basePage)
        {
            Text = basePage.Caption;
            foreach (RibbonPageGroup group in basePage.Groups)
            {
                if (!Groups.Contains(group))
                    Groups.Add(group);
            }
        }
    }
}
