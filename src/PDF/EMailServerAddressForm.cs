using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Asks for the SMTP server that the e-mail engine Direkt sends through.
    /// </summary>
    public class EMailServerAddressForm : Form, IEmailServerAddressForm
    {
        private TextBox textBoxServer;
        private Button buttonOK;
        private Button buttonCancel;

        public EMailServerAddressForm()
        {
            Label label = new Label { Text = MultiLang.ml.ml_string(146, "E-Mail-Server (SMTP):"), Location = new Point(12, 12), Size = new Size(300, 20) };
            this.textBoxServer = new TextBox { Location = new Point(12, 36), Size = new Size(300, 22) };
            this.buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, 70), Size = new Size(90, 26) };
            this.buttonCancel = new Button { Text = MultiLang.ml.ml_string(144, "Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(110, 70), Size = new Size(90, 26) };
            this.Text = MultiLang.ml.ml_string(147, "E-Mail-Server");
            this.ClientSize = new Size(324, 108);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Controls.AddRange(new Control[] { label, this.textBoxServer, this.buttonOK, this.buttonCancel });
        }

        public string ServerAddress
        {
            get { return this.textBoxServer.Text; }
            set { this.textBoxServer.Text = value; }
        }
    }
}
