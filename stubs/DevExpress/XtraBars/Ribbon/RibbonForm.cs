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
            // Docking runs from the back of the z-order, so the ribbon at the back takes the top edge first.
            foreach (RibbonControl ribbon in Controls.OfType<RibbonControl>().ToList())
                if (Controls.GetChildIndex(ribbon) != Controls.Count - 1) ribbon.SendToBack();
        }
    }
}
