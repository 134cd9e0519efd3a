using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Asks which receivers get the mail when the document has both a customer and an agency
    /// address.
    /// </summary>
    public class Empfaenger : Form
    {
        public CheckBox checkBoxKunde;
        public CheckBox checkBoxAgentur;
        private Button buttonOK;
        private Button buttonCancel;

        public Empfaenger()
        {
            this.checkBoxKunde = new CheckBox { Text = MultiLang.ml.ml_string(142, "Kunde"), Location = new Point(12, 12), Size = new Size(200, 22), Checked = true };
            this.checkBoxAgentur = new CheckBox { Text = MultiLang.ml.ml_string(143, "Agentur"), Location = new Point(12, 38), Size = new Size(200, 22) };
            this.buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, 72), Size = new Size(90, 26) };
            this.buttonCancel = new Button { Text = MultiLang.ml.ml_string(144, "Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(110, 72), Size = new Size(90, 26) };
            this.Text = MultiLang.ml.ml_string(145, "Empfänger wählen");
            this.ClientSize = new Size(240, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Controls.AddRange(new Control[] { this.checkBoxKunde, this.checkBoxAgentur, this.buttonOK, this.buttonCancel });
        }
    }
}
