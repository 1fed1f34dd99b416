namespace RSClient
{
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the user name and password the proxy wants; Credential holds what was typed.
    /// </summary>
    public class AskCredentialsForm : Form
    {
        private TextBox textBoxUser = new TextBox { Left = 90, Top = 12, Width = 180 };
        private TextBox textBoxPassword = new TextBox { Left = 90, Top = 40, Width = 180, UseSystemPasswordChar = true };

        public AskCredentialsForm()
        {
            Button ok = new Button { Text = "OK", Left = 114, Top = 72, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 195, Top = 72, DialogResult = DialogResult.Cancel };
            this.Text = "Proxy credentials";
            this.ClientSize = new System.Drawing.Size(284, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Controls.AddRange(new Control[] {
                new Label { Text = "User name:", Left = 8, Top = 15, Width = 80 }, textBoxUser,
                new Label { Text = "Password:", Left = 8, Top = 43, Width = 80 }, textBoxPassword, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public NetworkCredential Credential
        {
            get { return new NetworkCredential(textBoxUser.Text, textBoxPassword.Text); }
        }
    }
}
