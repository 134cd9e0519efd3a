/*
 * Covers documents without a specific type, and DocumentFactory also uses it for unknown or
 * missing type codes. Its salutations ignore document properties and return one fixed localized
 * greeting. The email subject is VarText alone, and the PDF name follows the name of the active
 * Word document.
 */
using System.IO;
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public class BenutzerdefiniertDocumentData : DocumentData
    {
        public BenutzerdefiniertDocumentData(Document doc)
        {
            this._DocType = Constants.DocumentType.Benutzerdefiniert;
            this.Read(doc);
        }

        /// <summary>
        /// The setter discards its value, so the KundeAnrede assignment in DocumentData.Read has no
        /// effect here. Both receivers get the same MultiLang text, with the German greeting as
        /// fallback.
        /// </summary>
        public override string AgenturAnrede
        {
            get
            {
                return MultiLang.ml.ml_string(91, "Sehr geehrte Damen und Herren");
            }
            set
            {
            }
        }

        /// <summary>
        /// Works the same way as AgenturAnrede: the setter is empty and the getter returns the same
        /// greeting.
        /// </summary>
        public override string KundeAnrede
        {
            get
            {
                return MultiLang.ml.ml_string(91, "Sehr geehrte Damen und Herren");
            }
            set
            {
            }
        }

        /// <summary>
        /// Uses the name of the document that is active when the property is read, not the document
        /// passed to the constructor. For example, "Brief.docx" gives "Brief.pdf".
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder bld = new StringBuilder();
                bld.Append(Path.GetFileNameWithoutExtension(Utilities.Application.ActiveDocument.Name));
                bld.Append(".pdf");
                return bld.ToString();
            }
        }

        /// <summary>
        /// Only EmailBody, VarText, fax numbers, mail addresses and the customer name are read.
        /// </summary>
        public override void Read(Document doc)
        {
            base.Read(doc);
            //Dokument hat keine Anrede!
        }

        /// <summary>
        /// For Email the subject is VarText alone. The Fax case follows the same prefix, fax
        /// recipient, subject and suffix pattern as the other document types.
        /// </summary>
        public override string GetEmailSubject(Constants.DocReceiver receiver, Constants.MailType type)
        {
            StringBuilder subject;
            Profile profile = MainController.Instance.ActProfile;
            switch (type)
            {
                case Constants.MailType.Email:
                    subject = new StringBuilder();
                    subject.Append(this.VarText);
                    break;
                case Constants.MailType.Fax:
                    subject = new StringBuilder();
                    subject.Append(profile.FaxBetreffPrefix);
                    if (profile.FaxBetreffFaxnummer)
                    {
                        subject.Append(this.GetMailAdress(receiver, type));
                    }
                    if (profile.FaxBetreffBetreff)
                    {
                        subject.Append(this.GetEmailSubject(receiver, Constants.MailType.Email));
                    }
                    subject.Append(profile.FaxBetreffSuffix);
                    break;
                default:
                    subject = null;
                    break;
            }
            return subject.ToString();
        }

        public override string ToString()
        {
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Benutzerdefiniert";
                case "en":
                    return "User-defined";
                case "cs":
                    return "Definovaný uživatelem";
                case "sl":
                    return "Uporabniško definirano";
                default:
                    return "Benutzerdefiniert";
            }
        }
    }
}
