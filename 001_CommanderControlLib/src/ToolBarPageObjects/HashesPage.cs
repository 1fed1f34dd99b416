using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class HashesPage : BasePage
    {
        public HashesPage(List<RibbonPageGroup> groups)
            : base(Common.ResourceManager.GetHeader("Ribbon.Page.Hashes.Caption"), groups)
        {
        }
    }
}
