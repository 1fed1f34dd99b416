using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class HomePage : BasePage
    {
        public HomePage(List<RibbonPageGroup> groups)
            : base(Common.ResourceManager.GetHeader("Ribbon.Page.Home.Caption"), groups)
        {
        }
    }
}
