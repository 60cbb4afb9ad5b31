using System;
using System.Drawing;
using System.Windows.Forms;

namespace CB_Box.Box
{
    /// <summary>
    /// Asks for the Box login and password and gets the tokens with them; a refusal is shown and
    /// the dialog stays open.
    /// </summary>
    class SignInDialog : Form
    {
        internal string[] Tokens { get; private set; }

        internal SignInDialog(int timeout)
        {
            var login = new TextBox { Location = new Point(90, 12), Width = 200 };
            var password = new TextBox { Location = new Point(90, 40), Width = 200, UseSystemPasswordChar = true };
            var ok = new Button { Text = "OK", Location = new Point(134, 72) };
            var cancel = new Button { Text = "Cancel", Location = new Point(215, 72), DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                try
                {
                    Tokens = BoxConnector.SignIn(login.Text, password.Text, timeout);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
            };
            Controls.AddRange(new Control[] { new Label { Text = "Login:", Location = new Point(12, 15), AutoSize = true }, login,
                new Label { Text = "Password:", Location = new Point(12, 43), AutoSize = true }, password, ok, cancel });
            Text = "Sign in to Box";
            ClientSize = new Size(302, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
