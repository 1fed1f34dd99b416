using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class DebugPage : BasePage
    {
        public DebugPage(List<RibbonPageGroup> groups)
            : base(Common.ResourceManager.GetHeader("Ribbon.Page.Debug.Caption"), groups)
        {
        }
    }
}
