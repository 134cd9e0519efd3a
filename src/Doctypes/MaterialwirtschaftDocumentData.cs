/*
 * Document data for materials management documents, keyed by an order number read from the Word
 * document properties. The constructor sets the type and calls Read, whose override reads the base
 * fields and then Bestellnummer. That number is the whole PDF file name and follows VarText in the
 * mail subject. An unknown mail type is logged as an error.
 */
using log4net;
using Microsoft.Office.Interop.Word;
using System.Linq;
using System.Text;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public class MaterialwirtschaftDocumentData : DocumentData
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MaterialwirtschaftDocumentData));

        public MaterialwirtschaftDocumentData(Document doc)
            : base()
        {
            _DocType = Constants.DocumentType.Materialwirtschaft;

            this.Read(doc);
        }

        public string Bestellnummer
        {
            get { return _Bestellnummer; }
            set { _Bestellnummer = value; }
        }

        private string _Bestellnummer;

        public override string GetEmailSubject(Constants.DocReceiver receiver, Constants.MailType type)
        {
            StringBuilder sbBetreff;
            PDF.Profile p = MainController.Instance.ActProfile;
            
            switch (type)
            {
                case Constants.MailType.Email:
                    // E.g. VarText Bestellung and number 4711 give the subject Bestellung 4711.
                    sbBetreff = new StringBuilder();
                    sbBetreff.Append(VarText);
                    sbBetreff.Append(" ");
                    sbBetreff.Append(this.Bestellnummer);
                    break;
                case Constants.MailType.Fax:
                    // Fax subject: the prefix, the fax address if FaxBetreffFaxnummer is set, the
                    // Email-case subject if FaxBetreffBetreff is set, then the suffix, with
                    // nothing placed between them.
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
                    logger.Error("Ungültiger Wert für die Enumeration in GetEmailSubject: " + type.ToString());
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
                // Only the number is used, e.g. 4711 gives 4711.pdf; a null number gives just
                // .pdf.
                sbPDFFilename.Append(Bestellnummer);
                sbPDFFilename.Append(".pdf");
                return sbPDFFilename.ToString();
            }
        }

        public override void Read(Document doc)
        {
            // Base fields first, then the order number.
            base.Read(doc);

            this.Bestellnummer = Utilities.GetPropValue(Constants.BESTELLNUMMER, doc);
        }

        public override string ToString()
        {
            // Codes other than de, en, cs and sl fall through to the German label.
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Materialwirtschaft";
                case "en":
                    return "Materials management";
                case "cs":
                    return "Materiálové hospodářství";
                case "sl":
                    return "Upravljanje materiala";
                default:
                    return "Materialwirtschaft";
            }
        }
    }
}
