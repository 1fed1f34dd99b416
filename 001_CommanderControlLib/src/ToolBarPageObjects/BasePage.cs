using System.Collections.Generic;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarPageObjects
{
    /// <summary>
    /// A ribbon page's caption and its groups, left to right in list order.
    /// </summary>
    public abstract class BasePage
    {
        private readonly string caption;
        private readonly List<RibbonPageGroup> groups;

        protected BasePage(string caption, List<RibbonPageGroup> groups)
        {
            this.caption = caption;
            this.groups = groups;
        }

        public string Caption
        {
            get { return caption; }
        }

        public List<RibbonPageGroup> Groups
        {
            get { return groups; }
        }
    }
}
