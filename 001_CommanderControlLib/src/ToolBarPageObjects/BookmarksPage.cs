using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    public class BookmarksPage : BasePage
    {
        public BookmarksPage(string caption, List<RibbonPageGroup> groups)
            : base(caption, groups)
        {
        }
    }
}
