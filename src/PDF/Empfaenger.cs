using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Asks which receivers get the mail when the document has both a customer and an agency
    /// address.
    /// </summary>
    public class Empfaenger : DialogForm
    {
        public CheckBox checkBoxKunde;
        public CheckBox checkBoxAgentur;

        public Empfaenger()
        {
            this.checkBoxKunde = new CheckBox { Text = MultiLang.ml.ml_string(142, "Kunde"), Location = new Point(12, 12), Size = new Size(200, 22), Checked = true };
            this.checkBoxAgentur = new CheckBox { Text = MultiLang.ml.ml_string(143, "Agentur"), Location = new Point(12, 38), Size = new Size(200, 22) };
            this.SetUpDialog(MultiLang.ml.ml_string(145, "Empfänger wählen"), new Size(240, 110), 72, this.checkBoxKunde, this.checkBoxAgentur);
        }
    }
}
