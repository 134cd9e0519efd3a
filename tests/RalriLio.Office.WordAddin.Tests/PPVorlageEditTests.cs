using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using RalriLio.Office.WordAddin.Doctypes;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.Tests
{
    public class PPVorlageEditTests
    {
        private static Word.Document RunVorlageEdit(Action<Form> answer)
        {
            string docx = TestDocuments.WriteDocx(TestDocuments.TempFolder(), "Rechnung.docx", new Dictionary<string, string>
            {
                { "PP_Addin_Dokumenttyp", "4" }, { "PP_Addin_Dokumentbezeichnung", "Rechnung" }, { "PP_Addin_Einleitungstext", "anbei die Rechnung" }
            }, new[] { "Hallo" });
            Word.Application word = TestDocuments.StartWord(docx);
            var popup = word.CommandBars.ActiveMenuBar.Controls.Cast<CommandBarControl>().OfType<CommandBarPopup>().Single(c => c.Tag == "EvlavelMenu");
            // The answerer exists before Execute, since the modal dialog is only closed from its
            // polling timer.
            using (DialogAnswerer answerer = new DialogAnswerer(answer))
                popup.Controls.Cast<CommandBarControl>().OfType<CommandBarButton>().Single(c => c.Caption == "Dokumentvorlage bearbeiten").Execute();
            return word.ActiveDocument;
        }

        [Fact]
        public void OkStoresTheChosenTypeAndTexts()
        {
            List<string> shown = null, names = null;
            Word.Document doc = RunVorlageEdit(form =>
            {
                ComboBox combo = form.Controls.OfType<ComboBox>().Single();
                TextBox[] texts = form.Controls.OfType<TextBox>().ToArray();
                // Taken before any change: the combo's current type, the single-line Bezeichnung
                // and the multi-line Einleitungstext.
                shown = new List<string> { combo.Text, texts.Single(t => !t.Multiline).Text, texts.Single(t => t.Multiline).Text };
                names = combo.Items.Cast<object>().Select(i => i.ToString()).ToList();
                // The combo items are DocumentDataBase objects, so the type is picked by its
                // DocType; Auftragsverwaltung is stored as code "1".
                combo.SelectedItem = combo.Items.Cast<DocumentDataBase>().Single(t => t.DocType == Constants.DocumentType.Auftragsverwaltung);
                texts.Single(t => !t.Multiline).Text = "Auftrag";
                texts.Single(t => t.Multiline).Text = "anbei der Auftrag";
                form.DialogResult = DialogResult.OK;
            });

            Assert.Equal(new[] { "Rechnung", "Rechnung", "anbei die Rechnung" }, shown);
            // No type is listed twice.
            Assert.Equal(names.Distinct(), names);
            Assert.Equal("1", Utilities.GetPropValue("PP_Addin_Dokumenttyp", doc));
            Assert.Equal("Auftrag", Utilities.GetPropValue("PP_Addin_Dokumentbezeichnung", doc));
            Assert.Equal("anbei der Auftrag", Utilities.GetPropValue("PP_Addin_Einleitungstext", doc));
            // Storing the change marks the document as unsaved.
            Assert.False(doc.Saved);
            Assert.IsType<AuftragDocumentData>(DocumentFactory.CreateByDoc(doc));
        }

        [Fact]
        public void CancelWritesNothing()
        {
            Word.Document doc = RunVorlageEdit(form =>
            {
                // An edited field must not reach the document when the dialog is cancelled.
                form.Controls.OfType<TextBox>().First().Text = "geändert";
                form.DialogResult = DialogResult.Cancel;
            });

            Assert.Equal("4", Utilities.GetPropValue("PP_Addin_Dokumenttyp", doc));
            Assert.Equal("Rechnung", Utilities.GetPropValue("PP_Addin_Dokumentbezeichnung", doc));
            Assert.True(doc.Saved);
        }
    }
}
