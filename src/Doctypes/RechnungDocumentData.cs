/*
 * Invoice document data. The constructor sets the type and calls Read, whose override reads the
 * base fields, then the agency and customer salutations and the invoice number from the Word
 * document properties. The invoice number follows VarText, separated by a space, in both the mail
 * subject and the PDF file name. The fax subject wraps the mail subject with the profile's prefix
 * and suffix.
 */
using Microsoft.Office.Interop.Word;
using System.Linq;
using System.Text;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public class RechnungDocumentData : DocumentData
    {
        public RechnungDocumentData(Document doc)
            : base()
        {
            _DocType = Constants.DocumentType.Rechnung;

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
                    sbBetreff.Append(" ");
                    sbBetreff.Append(this.Rechnungsnummer);
                    
                    break;
                case Constants.MailType.Fax:
                    // Between prefix and suffix the profile flags add the fax address and the mail
                    // subject, which a second call with MailType.Email builds, without any
                    // separators.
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
                StringBuilder sbPDFFilename = new StringBuilder();
                // E.g. VarText Rechnung and number R100 give Rechnung R100.pdf; a null number
                // still leaves the trailing space before .pdf.
                sbPDFFilename.Append(VarText);
                sbPDFFilename.Append(" ");
                sbPDFFilename.Append(Rechnungsnummer);
                sbPDFFilename.Append(".pdf");
                return sbPDFFilename.ToString();
            }        
        }

        public override void Read(Document doc)
        {
            base.Read(doc);

            this.AgenturAnrede = Utilities.GetPropValue(Constants.AGENTURANREDE, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
            this.Rechnungsnummer = Utilities.GetPropValue(Constants.RECHNUNGSNUMMER, doc);
        }
        
        public string Rechnungsnummer
        {
            get { return _Rechnungsnummer; }
            set { _Rechnungsnummer = value; }
        }
        private string _Rechnungsnummer;

        public override string ToString()
        {
            // Any language code outside de, en, cs and sl gets the German label.
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Rechnung";
                case "en":
                    return "Invoice";
                case "cs":
                    return "Faktura";
                case "sl":
                    return "Račun";
                default:
                    return "Rechnung";
            }
        }
    }
}
