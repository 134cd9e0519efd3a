/*
 * Handles external work request documents. Besides the shared data, it reads a calculation number,
 * a calculation title and both salutations from document properties. The subject and the PDF name
 * both join VarText, number and title with spaces, so the file name equals the Email subject plus
 * ".pdf". The class has no access modifier, so it is internal to its assembly.
 */
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Doctypes
{
    class FremdarbeitsanfragenDocumentData : DocumentData
    {
        private string _Kalkulationsnummer;
        private string _Kalkulationsbezeichnung;

        public FremdarbeitsanfragenDocumentData(Document doc)
        {
            this._DocType = Constants.DocumentType.Fremdarbeitsanfragen;
            this.Read(doc);
        }

        public string Kalkulationsnummer
        {
            get
            {
                return this._Kalkulationsnummer;
            }
            set
            {
                this._Kalkulationsnummer = value;
            }
        }

        public string Kalkulationsbezeichnung
        {
            get
            {
                return this._Kalkulationsbezeichnung;
            }
            set
            {
                this._Kalkulationsbezeichnung = value;
            }
        }

        /// <summary>
        /// For example VarText "Anfrage", number "K-12" and title "Fräsen" give "Anfrage K-12
        /// Fräsen.pdf". A missing number or title leaves two adjacent spaces.
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder bld = new StringBuilder();
                bld.Append(this.VarText);
                bld.Append(" ");
                bld.Append(this.Kalkulationsnummer);
                bld.Append(" ");
                bld.Append(this.Kalkulationsbezeichnung);
                bld.Append(".pdf");
                return bld.ToString();
            }
        }

        /// <summary>
        /// The Email text equals PDFFilename without ".pdf". The Fax branch inserts the fax
        /// recipient string when FaxBetreffFaxnummer is set. When FaxBetreffBetreff is set, it
        /// calls this method once more with Email to embed that text.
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
                    subject.Append(this.Kalkulationsnummer);
                    subject.Append(" ");
                    subject.Append(this.Kalkulationsbezeichnung);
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
        /// Reads both calculation fields and the agency salutation, and reads KundeAnrede again
        /// from the same property that base.Read already used.
        /// </summary>
        public override void Read(Document doc)
        {
            base.Read(doc);
            this.Kalkulationsbezeichnung = Utilities.GetPropValue(Constants.KALKULATIONSBEZEICHNUNG, doc);
            this.Kalkulationsnummer = Utilities.GetPropValue(Constants.KALKULATIONSNUMMER, doc);
            this.AgenturAnrede = Utilities.GetPropValue(Constants.AGENTURANREDE, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
        }

        /// <summary>
        /// Unlisted languages show the German name.
        /// </summary>
        public override string ToString()
        {
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    return "Fremdarbeitsanfragen";
                case "en":
                    return "External work requests";
                case "cs":
                    return "Poptávka práce třetích stran";
                case "sl":
                    return "Povpraševanje po tujem delu";
                default:
                    return "Fremdarbeitsanfragen";
            }
        }
    }
}
