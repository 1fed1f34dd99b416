// Stand-in for DevExpress.XtraEditors.SplitterControl (DevExpress WinForms): the WinForms Splitter
// (SplitterMoving/SplitterMoved come from it) with a skin holder.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class SplitterControl : Splitter
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
