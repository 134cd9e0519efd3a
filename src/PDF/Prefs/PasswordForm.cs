using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// Asks for the password of a profile that needs one before the options open.
    /// </summary>
    public class PasswordForm : Form
    {
        private TextBox textBoxPassword;

        public PasswordForm()
        {
            Label label = new Label { Text = "Passwort:", Location = new Point(12, 12), Size = new Size(300, 20) };
            this.textBoxPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 36), Size = new Size(300, 22) };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, 70), Size = new Size(90, 26) };
            Button buttonCancel = new Button { Text = MultiLang.ml.ml_string(144, "Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(110, 70), Size = new Size(90, 26) };
            this.Text = "Passwort";
            this.ClientSize = new Size(324, 108);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.Controls.AddRange(new Control[] { label, this.textBoxPassword, buttonOK, buttonCancel });
        }

        public string Password
        {
            get { return this.textBoxPassword.Text; }
            set { this.textBoxPassword.Text = value; }
        }
    }
}
