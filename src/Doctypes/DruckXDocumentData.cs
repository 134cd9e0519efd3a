/*
 * A document type whose subject is VarText alone and whose PDF name comes from the order number.
 * Beyond the shared data it reads only that order number. It defines no display name of its own,
 * so the base ToString yields the enum name.
 */
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Doctypes
{
    /// <summary>
    /// The PDF name is only Auftragsnummer plus ".pdf".
    /// </summary>
    public class DruckXDocumentData : DocumentData
    {
        private string _Auftragsnummer;

        public DruckXDocumentData(Document doc)
        {
            this._DocType = Constants.DocumentType.DruckX;
            this.Read(doc);
        }

        /// <summary>
        /// With Email the whole subject is VarText, e.g. "Druckauftrag". Fax places the optional
        /// fax recipient and that subject between the profile prefix and suffix, getting the
        /// subject through one recursive Email call.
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


        public string Auftragsnummer
        {
            get
            {
                return _Auftragsnummer;
            }
            set
            {
                _Auftragsnummer = value;
            }
        }

        /// <summary>
        /// AgenturAnrede is not read here, so GetAnrede returns null for the agency and the mail
        /// body then has no salutation for it.
        /// </summary>
        public override void Read(Document doc)
        {
            base.Read(doc);
            this.Auftragsnummer = Utilities.GetPropValue(Constants.AUFTRAGSNUMMER, doc);
        }

        /// <summary>
        /// A null order number yields just ".pdf", because StringBuilder.Append ignores null.
        /// </summary>
        public override string PDFFilename
        {
            get
            {
                StringBuilder bld = new StringBuilder();
                bld.Append(this.Auftragsnummer);
                bld.Append(".pdf");
                return bld.ToString();
            }
        }

    }
}
