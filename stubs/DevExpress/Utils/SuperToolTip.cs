// Stand-in for the DevExpress.Utils tool-tip types (DevExpress WinForms): SuperToolTip, its items and setup
// arguments, and the tool-tip controller whose BeforeShow runs before a tip is shown.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Utils
{
    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipItem Title { get; } = new ToolTipItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    /// <summary>A tip made of items: after Setup, the title (if any) and then the contents.</summary>
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text)) Items.Add(new ToolTipItem { Text = args.Title.Text });
            if (!string.IsNullOrEmpty(args.Contents.Text)) Items.Add(new ToolTipItem { Text = args.Contents.Text });
        }

        /// <summary>The text shown for this tip: its items one per line.</summary>
        internal string ToText()
        {
            return string.Join(Environment.NewLine, Items.Where(i => i != null && !string.IsNullOrEmpty(i.Text)).Select(i => i.Text));
        }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs(SuperToolTip superTip) { SuperTip = superTip; }
        public SuperToolTip SuperTip { get; private set; }
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary>Shows the tips of the stand-in's controls; BeforeShow may change a tip before it is shown.</summary>
    public class ToolTipController
    {
        public static ToolTipController Default { get; } = new ToolTipController();

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        /// <summary>Raises BeforeShow for the tip and returns the text to show.</summary>
        internal string PrepareTip(object sender, SuperToolTip superTip)
        {
            if (superTip == null) return null;
            BeforeShow?.Invoke(sender, new ToolTipControllerShowEventArgs(superTip));
            return superTip.ToText();
        }
    }

    /// <summary>A component giving access to the application-wide tool-tip controller.</summary>
    public class DefaultToolTipController : Component
    {
        public ToolTipController DefaultController { get { return ToolTipController.Default; } }
    }
}
