using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class ExportPage : BasePage
    {
        public ExportPage(List<RibbonPageGroup> groups)
            : base(Common.ResourceManager.GetHeader("Ribbon.Page.Export.Caption"), groups)
        {
        }
    }
}
