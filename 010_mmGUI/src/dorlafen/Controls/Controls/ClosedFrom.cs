using System.Windows.Forms;

namespace dorlafen.Controls.Controls
{
    /// <summary>
    /// Dialog that closes on Escape.
    /// </summary>
    public class ClosedFrom : Form
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
