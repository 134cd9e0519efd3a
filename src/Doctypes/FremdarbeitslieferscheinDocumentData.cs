/*
 * Document data for an external work delivery note, filled from the properties of a Word document.
 * The constructor sets the type and then calls the overridable Read, so this class's Read runs. It
 * reads the base fields, then the order designation, the order number and the agency and customer
 * salutations. The PDF file name and the mail subject both start with VarText followed by the two
 * order fields, and ToString returns the label for the configured language.
 */
using Microsoft.Office.Interop.Word;
using System.Linq;
using System.Text;

namespace RalriLio.Office.WordAddin.Doctypes
{
    internal class FremdarbeitslieferscheinDocumentData : DocumentData
    {
        public FremdarbeitslieferscheinDocumentData(Document doc)
            : base()
        {
            _DocType = Constants.DocumentType.Fremdarbeitslieferschein;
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
        /// E.g. VarText Lieferschein, number 4711 and designation Gehaeuse give Lieferschein 4711
        /// Gehaeuse.pdf; missing fields leave their separating spaces behind.
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder s = new StringBuilder();
                s.Append(VarText);
                s.Append(" ");
                s.Append(PAuftragsnummer);
                s.Append(" ");
                s.Append(PAuftragsbezeichnung);
                s.Append(".pdf");
                return s.ToString();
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
                // Prefix and suffix always wrap the subject. The profile flags decide whether the
                // fax address and the mail subject appear between them, with no separators added.
                case Constants.MailType.Fax:
                    sbBetreff = new StringBuilder();
                    sbBetreff.Append(p.FaxBetreffPrefix);
                    if (p.FaxBetreffFaxnummer)
                    {
                        sbBetreff.Append(GetMailAdress(receiver, type));
                    }
                    if (p.FaxBetreffBetreff)
                    {
                        // Calls itself for the Email case, which builds the plain subject and does
                        // not recurse again.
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
            // The base fields are read before this type's extra properties.
            base.Read(doc);
            this.PAuftragsbezeichnung = Utilities.GetPropValue(Constants.PAUFTRAGSBEZEICHNUNG, doc);
            this.PAuftragsnummer = Utilities.GetPropValue(Constants.PAUFTRAGSNUMMER, doc);
            this.AgenturAnrede = Utilities.GetPropValue(Constants.AGENTURANREDE, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
        }
        public override string ToString()
        {
            // Unknown language codes get the German label.
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Fremdarbeitslieferschein";
                case "en":
                    return "External work delivery note";
                case "cs":
                    return "Dodací list práce třetích stran";
                case "sl":
                    return "Dobavnica za tuje delo";
                default:
                    return "Fremdarbeitslieferschein";
            }
        }
    }
}
