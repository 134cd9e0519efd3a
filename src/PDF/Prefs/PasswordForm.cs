using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// Asks for the password of a profile that needs one before the options open.
    /// </summary>
    public class PasswordForm : DialogForm
    {
        private TextBox textBoxPassword;

        public PasswordForm()
        {
            Label label = new Label { Text = "Passwort:", Location = new Point(12, 12), Size = new Size(300, 20) };
            this.textBoxPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 36), Size = new Size(300, 22) };
            this.SetUpDialog("Passwort", new Size(324, 108), 70, label, this.textBoxPassword);
        }

        public string Password
        {
            get { return this.textBoxPassword.Text; }
            set { this.textBoxPassword.Text = value; }
        }
    }
}
