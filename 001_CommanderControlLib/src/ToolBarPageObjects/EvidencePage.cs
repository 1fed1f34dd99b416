using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class EvidencePage : BasePage
    {
        public EvidencePage(List<RibbonPageGroup> groups)
            : base(Common.ResourceManager.GetHeader("Ribbon.Page.Evidence.Caption"), groups)
        {
        }
    }
}
