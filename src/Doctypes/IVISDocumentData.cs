/*
 * Document data for IVIS documents that adds no properties of its own. There is no Read override,
 * so the constructor's Read call fills only the base fields. The mail subject is VarText alone,
 * and the fax subject wraps it as the other document types do.
 */
using Microsoft.Office.Interop.Word;
using System.Linq;
using System.Text;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public class IVISDocumentData : DocumentData
    {
        public IVISDocumentData(Document doc)
            : base()
        {
            _DocType = Constants.DocumentType.IVISDokument;
            this.Read(doc);
        }

        public override string GetEmailSubject(Constants.DocReceiver receiver, Constants.MailType type)
        {
            StringBuilder sbBetreff;
            PDF.Profile p = MainController.Instance.ActProfile;

            switch (type)
            {
                case Constants.MailType.Email:
                    sbBetreff = new StringBuilder();
                    sbBetreff.Append(VarText);
                    break;
                case Constants.MailType.Fax:
                    // Prefix, optional fax address, optional mail subject from the Email branch,
                    // then suffix, concatenated without separators.
                    sbBetreff = new StringBuilder();
                    sbBetreff.Append(p.FaxBetreffPrefix);
                    if (p.FaxBetreffFaxnummer)
                    {
                        sbBetreff.Append(GetMailAdress(receiver, type));
                    }
                    if (p.FaxBetreffBetreff)
                    {
                        sbBetreff.Append(GetEmailSubject(receiver, Constants.MailType.Email));
                    }
                    sbBetreff.Append(p.FaxBetreffSuffix);
                    break;
                default:
                    sbBetreff = null;
                    break;
            }

            return sbBetreff.ToString();
        }

        public override string PDFFilename
        {
            get
            {
                StringBuilder s = new StringBuilder();
                // The name comes from Word's active document, not from the document passed to the
                // constructor, so it follows whichever document is active when it is read; e.g.
                // Brief.docx gives Brief.docx.pdf.
                s.Append(Utilities.Application.ActiveDocument.Name);
                s.Append(".pdf");
                return s.ToString();
            }
        }
        public override string ToString()
        {
            // Languages other than de, en, cs and sl fall back to the German label.
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "IVISDokument";
                case "en":
                    return "IVISdocument";
                case "cs":
                    return "DokumentIVIS";
                case "sl":
                    return "DokumentIVIS";
                default:
                    return "IVISDokument";
            }
        }
    }
}
