namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// A separator between groups of actions in menus and tool bars; it never runs.
    /// </summary>
    public class SplitGUIAction : BaseGUIAction
    {
        public SplitGUIAction(string groupName) : base("", "", groupName) { }

        protected override bool IsEnable() { return false; }

        public override void Do(object obj) { }
    }
}
