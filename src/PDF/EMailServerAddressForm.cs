/*
 * Small modal dialog with one labelled text box for the SMTP server. A caller can set
 * ServerAddress before ShowDialog to prefill the box and read it back after OK, because the
 * property reads and writes the box's text directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Asks for the SMTP server that the e-mail engine Direkt sends through.
    /// </summary>
    public class EMailServerAddressForm : DialogForm, IEmailServerAddressForm
    {
        private TextBox textBoxServer;

        public EMailServerAddressForm()
        {
            Label label = new Label { Text = MultiLang.ml.ml_string(146, "E-Mail-Server (SMTP):"), Location = new Point(12, 12), Size = new Size(300, 20) };
            this.textBoxServer = new TextBox { Location = new Point(12, 36), Size = new Size(300, 22) };
            this.SetUpDialog(MultiLang.ml.ml_string(147, "E-Mail-Server"), new Size(324, 108), 70, label, this.textBoxServer);
        }

        public string ServerAddress
        {
            get { return this.textBoxServer.Text; }
            set { this.textBoxServer.Text = value; }
        }
    }
}
