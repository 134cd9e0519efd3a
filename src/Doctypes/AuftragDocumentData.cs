/*
 * Represents an order document. Besides the common mail, fax and salutation data, it reads an
 * order number and an order title from the Word document's custom properties. It joins them with
 * VarText to form both the mail subject and the PDF file name. The constructor sets the type code
 * and then calls Read, so every property is filled once construction ends. ToString supplies the
 * display name in the configured language.
 */
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public class AuftragDocumentData : DocumentData
    {
        private string _Auftragsbezeichnung;
        private string _Auftragsnummer;

        /// <summary>
        /// Read is virtual, and this call runs the override below, which first lets the base
        /// classes fill the shared fields and then adds the order fields.
        /// </summary>
        public AuftragDocumentData(Document doc)
        {
            this._DocType = Constants.DocumentType.Auftragsverwaltung;
            this.Read(doc);
        }

        public string Auftragsbezeichnung
        {
            get
            {
                return this._Auftragsbezeichnung;
            }
            set
            {
                this._Auftragsbezeichnung = value;
            }
        }

        public string Auftragsnummer
        {
            get
            {
                return this._Auftragsnummer;
            }
            set
            {
                this._Auftragsnummer = value;
            }
        }

        /// <summary>
        /// The Email case joins VarText, order number and title with spaces; for example "Angebot",
        /// "4711" and "Umbau" give "Angebot 4711 Umbau". A null part appends nothing, but its space
        /// stays. The Fax case places optional pieces between the profile prefix and suffix: first
        /// the fax recipient string from GetMailAdress, then the Email subject. That subject comes
        /// from one recursive call, which ends because the Email case does not recurse.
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
                    subject.Append(" ");
                    subject.Append(this.Auftragsnummer);
                    subject.Append(" ");
                    subject.Append(this.Auftragsbezeichnung);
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

        /// <summary>
        /// Uses the same pattern as the email subject plus the extension, e.g. "Angebot 4711
        /// Umbau.pdf". HtmlMail appends this name to the configured PDF output folder.
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder bld = new StringBuilder();
                bld.Append(this.VarText);
                bld.Append(" ");
                bld.Append(this.Auftragsnummer);
                bld.Append(" ");
                bld.Append(this.Auftragsbezeichnung);
                bld.Append(".pdf");
                return bld.ToString();
            }
        }

        /// <summary>
        /// KundeAnrede was already set by base.Read from the same property, so reading it again
        /// gives the same value. AgenturAnrede is read here because DocumentData does not read it.
        /// </summary>
        public override void Read(Document doc)
        {
            base.Read(doc);
            this.AgenturAnrede = Utilities.GetPropValue(Constants.AGENTURANREDE, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
            this.Auftragsnummer = Utilities.GetPropValue(Constants.AUFTRAGSNUMMER, doc);
            this.Auftragsbezeichnung = Utilities.GetPropValue(Constants.AUFTRAGSBEZEICHNUNG, doc);
        }

        /// <summary>
        /// Any language other than de, en, cs or sl falls back to the German name.
        /// </summary>
        public override string ToString()
        {
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Auftrag";
                case "en":
                    return "Order";
                case "cs":
                    return "Zakázka";
                case "sl":
                    return "Naročilo";
                default:
                    return "Auftrag";
            }
        }
    }
}
