/*
 * Opens a dialog on Word's active document showing its document type, the text labelled
 * Dokumentbezeichnung and the e-mail introduction text. The constructor reads these values through
 * DocumentFactory.CreateByDoc, lists every type from DocumentFactory.GetList and preselects the
 * one whose DocType equals the document's. Open shows the dialog and, only on OK, copies both
 * texts into the selected type object and calls its Write; any exception, whether from building
 * the form or from writing, ends in an error message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RalriLio.Office.WordAddin.Doctypes;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// Edits the active document's type and texts.
    /// </summary>
    public class PPVorlageEdit : DialogForm
    {
        private ComboBox comboBoxDokumenttyp;
        private TextBox textBoxDokumentbezeichnung;
        private TextBox textBoxEinleitungstext;

        public PPVorlageEdit()
        {
            DocumentData current = DocumentFactory.CreateByDoc(Utilities.Application.ActiveDocument);
            Label labelDokumenttyp = new Label { Text = MultiLang.ml.ml_string(150, "Dokumenttyp:"), Location = new Point(12, 12), Size = new Size(400, 20) };
            this.comboBoxDokumenttyp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 34), Size = new Size(400, 22) };
            Label labelDokumentbezeichnung = new Label { Text = MultiLang.ml.ml_string(151, "Dokumentbezeichnung:"), Location = new Point(12, 66), Size = new Size(400, 20) };
            this.textBoxDokumentbezeichnung = new TextBox { Text = current.VarText, Location = new Point(12, 88), Size = new Size(400, 22) };
            Label labelEinleitungstext = new Label { Text = MultiLang.ml.ml_string(152, "Einleitungstext der E-Mail:"), Location = new Point(12, 120), Size = new Size(400, 20) };
            this.textBoxEinleitungstext = new TextBox { Text = current.EmailBody, Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 142), Size = new Size(400, 120) };
            foreach (DocumentDataBase type in DocumentFactory.GetList())
            {
                this.comboBoxDokumenttyp.Items.Add(type);
                // When no listed type matches, the combo starts with nothing selected, and unless
                // the user picks one, Open has no type object to write to and ends in its error
                // box.
                if (type.DocType == current.DocType)
                    this.comboBoxDokumenttyp.SelectedItem = type;
            }
            this.SetUpDialog(MultiLang.ml.ml_string(153, "Dokumentvorlage bearbeiten"), new Size(424, 314), 276, labelDokumenttyp, this.comboBoxDokumenttyp, labelDokumentbezeichnung, this.textBoxDokumentbezeichnung, labelEinleitungstext, this.textBoxEinleitungstext);
        }

        public static void Open()
        {
            try
            {
                using (PPVorlageEdit form = new PPVorlageEdit())
                {
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                    // The texts go to the type picked in the combo, which may differ from the
                    // document's own type read in the constructor.
                    DocumentDataBase type = (DocumentDataBase)form.comboBoxDokumenttyp.SelectedItem;
                    type.VarText = form.textBoxDokumentbezeichnung.Text;
                    type.EmailBody = form.textBoxEinleitungstext.Text;
                    type.Write();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
