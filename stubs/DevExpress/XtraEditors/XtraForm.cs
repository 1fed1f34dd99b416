// Stand-in for DevExpress.XtraEditors.XtraForm (DevExpress WinForms): a plain Form with a skin holder.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
