/*
 * Document data for an external work order, read from a Word document's properties. The
 * constructor sets the document type and calls the virtual Read. Read lets the base read its
 * fields first, then adds the order number, the order designation and the two salutations.
 * PDFFilename and GetEmailSubject build their text from VarText and the two order fields, and
 * ToString gives the type's label in the configured language.
 */
using Microsoft.Office.Interop.Word;
using System.Linq;
using System.Text;

namespace RalriLio.Office.WordAddin.Doctypes
{
    internal class FremdarbeitsbestellungDocumentData : DocumentData
    {
        public FremdarbeitsbestellungDocumentData(Document doc)
            : base()
        {
            _DocType = Constants.DocumentType.Fremdarbeitsbestellung;
            this.Read(doc);
        }

        public string PAuftragsnummer
        {
            get { return _PAuftragsnummer; }
            set { _PAuftragsnummer = value; }
        }

        public string PAuftragsbezeichnung
        {
            get { return _PAuftragsbezeichnung; }
            set { _PAuftragsbezeichnung = value; }
        }

        private string _PAuftragsnummer;
        private string _PAuftragsbezeichnung;

        /// <summary>
        /// Parts are joined with single spaces, and a null part appends nothing but its space
        /// stays. E.g. VarText Bestellung, number 4711 and designation Gehaeuse give Bestellung
        /// 4711 Gehaeuse.pdf.
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder sbPDFFilename = new StringBuilder();
                sbPDFFilename.Append(VarText);
                sbPDFFilename.Append(" ");
                sbPDFFilename.Append(PAuftragsnummer);
                sbPDFFilename.Append(" ");
                sbPDFFilename.Append(PAuftragsbezeichnung);
                sbPDFFilename.Append(".pdf");
                return sbPDFFilename.ToString();
            }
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
                    sbBetreff.Append(PAuftragsnummer);
                    sbBetreff.Append(" ");
                    sbBetreff.Append(PAuftragsbezeichnung);
                    break;
                case Constants.MailType.Fax:
                    // The fax subject is prefix, optional fax address, optional mail subject and
                    // suffix, joined without separators; e.g. prefix A, address 123, subject X 7
                    // and suffix Z give A123X 7Z.
                    sbBetreff = new StringBuilder();
                    sbBetreff.Append(p.FaxBetreffPrefix);
                    if (p.FaxBetreffFaxnummer)
                    {
                        sbBetreff.Append(GetMailAdress(receiver, type));
                    }
                    if (p.FaxBetreffBetreff)
                    {
                        // Recurses once with MailType.Email, whose branch never recurses, so the
                        // fax subject reuses the mail subject.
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

        public override void Read(Document doc)
        {
            // Base fields come first, then the properties only this type has.
            base.Read(doc);
            this.PAuftragsbezeichnung = Utilities.GetPropValue(Constants.PAUFTRAGSBEZEICHNUNG, doc);
            this.PAuftragsnummer = Utilities.GetPropValue(Constants.PAUFTRAGSNUMMER, doc);
            this.AgenturAnrede = Utilities.GetPropValue(Constants.AGENTURANREDE, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
        }
        public override string ToString()
        {
            // Only de, en, cs and sl have their own labels; any other language falls back to the
            // German one.
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Fremdarbeitsbestellung";
                case "en":
                    return "External work order";
                case "cs":
                    return "Objednávka práce třetích stran";
                case "sl":
                    return "Naročilnica za tuje delo";
                default:
                    return "Fremdarbeitsbestellung";
            }
        }
    }
}
