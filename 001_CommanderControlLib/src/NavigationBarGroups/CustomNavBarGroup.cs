using DevExpress.XtraNavBar;

namespace CommanderControlLib.NavigationBarGroups
{
    /// <summary>
    /// A navigation bar group showing a BaseGroupItem: its caption, its image and its container.
    /// </summary>
    public class CustomNavBarGroup : NavBarGroup
    {
        public CustomNavBarGroup(BaseGroupItem item)
        {
            Caption = item.Caption;
            SmallImage = item.Image;
            ControlContainer = item.Container;
        }
    }
}
