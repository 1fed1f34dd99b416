// Stand-in for DevExpress.XtraBars.Ribbon.RibbonForm (DevExpress WinForms): a Windows Forms form (via
// XtraForm, which holds the skin settings) that keeps its ribbon docked at the very top, above the controls
// added after it, as the ribbon of the real form sits in its caption.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm
    {
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            KeepRibbonAtBack();
        }

        // Docking runs from the back of the z-order, so the ribbon at the back takes the top edge first.
        private void KeepRibbonAtBack()
        {
            foreach (RibbonControl ribbon in Controls.OfType<RibbonControl>().ToList())
                if (Controls.GetChildIndex(ribbon) != Controls.Count - 1) ribbon.SendToBack();
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new RibbonFormControls(this);
        }

        /// <summary>
        /// Adding a control that is already a child sends it to the back, as Windows Forms does on
        /// .NET Framework (Mono leaves it where it is), so it docks before the controls added since.
        /// </summary>
        private class RibbonFormControls : Control.ControlCollection
        {
            private readonly RibbonForm owner;

            public RibbonFormControls(RibbonForm owner) : base(owner) { this.owner = owner; }

            public override void Add(Control value)
            {
                if (value == null || !Contains(value)) { base.Add(value); return; }
                value.SendToBack();
                owner.KeepRibbonAtBack();
            }
        }
    }
}
