using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// A text box that shows a grey hint while it is empty and has no focus; Text is empty then.
    /// </summary>
    public class HintTextBox : TextBox
    {
        private string hintText = string.Empty;
        private bool showingHint;

        public string HintText
        {
            get { return hintText; }
            set
            {
                hintText = value ?? string.Empty;
                UpdateHint();
            }
        }

        public override string Text
        {
            get { return showingHint ? string.Empty : base.Text; }
            set
            {
                showingHint = false;
                ForeColor = SystemColors.WindowText;
                base.Text = value;
                UpdateHint();
            }
        }

        private void UpdateHint()
        {
            if (!Focused && base.Text.Length == 0 && hintText.Length > 0)
            {
                showingHint = true;
                ForeColor = SystemColors.GrayText;
                base.Text = hintText;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            if (showingHint)
            {
                showingHint = false;
                ForeColor = SystemColors.WindowText;
                base.Text = string.Empty;
            }
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            UpdateHint();
        }
    }
}
