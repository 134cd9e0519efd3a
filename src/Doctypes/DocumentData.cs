/*
 * Adds receiver handling to the shared document data. Read fills customer and agency mail
 * addresses, fax numbers, the customer name and the customer salutation from document properties.
 * GetAnrede and GetMailAdress then turn these into a salutation or an address for a given
 * receiver. Subclasses supply the PDF file name and the subject, and extend Read with their own
 * fields. The fax forms read MainController's active profile at call time, so a profile should be
 * chosen before they are used.
 */
using System;
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.Doctypes;
using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public abstract class DocumentData : DocumentDataBase
    {
        private string _KundeMail;
        private string _AgenturMail;
        private string _KundeFax;
        private string _AgenturFax;

        /// <summary>
        /// HtmlMail appends this name to the configured PDF output folder to build the path of the
        /// document's PDF.
        /// </summary>
        public abstract String PDFFilename { get; }

        public abstract String GetEmailSubject(Constants.DocReceiver receiver, Constants.MailType type);

        public String KundeMail
        {
            get
            {
                return this._KundeMail;
            }
            set
            {
                this._KundeMail = value;
            }
        }

        public String AgenturMail
        {
            get
            {
                return this._AgenturMail;
            }
            set
            {
                this._AgenturMail = value;
            }
        }

        public String KundeFax
        {
            get
            {
                return this._KundeFax;
            }
            set
            {
                this._KundeFax = value;
            }
        }

        public String KundeName { get; set; }

        public String AgenturFax
        {
            get
            {
                return this._AgenturFax;
            }
            set
            {
                this._AgenturFax = value;
            }
        }

        /// <summary>
        /// Kunde and Agentur map to their salutation properties, which stay null when the property
        /// is missing. Allgemein yields an empty string, so CreateEmailBody writes no salutation,
        /// and any other receiver yields null.
        /// </summary>
        public String GetAnrede(Constants.DocReceiver receiver)
        {
            String anrede = null;
            switch (receiver)
            {
                case Constants.DocReceiver.Kunde:
                    anrede = this.KundeAnrede;
                    break;
                case Constants.DocReceiver.Agentur:
                    anrede = this.AgenturAnrede;
                    break;
                case Constants.DocReceiver.Allgemein:
                    anrede = "";
                    break;

            }
            return anrede;
        }

        /// <summary>
        /// Email returns the stored address unchanged. Fax builds the profile prefix, then the fax
        /// number only if FaxEmpfaengerFaxnummer is set, then the suffix; for example prefix "[",
        /// number "0123" and suffix "]" give "[0123]". Allgemein yields an empty string, and
        /// HtmlMail then adds no recipient.
        /// </summary>
        public String GetMailAdress(Constants.DocReceiver receiver, Constants.MailType type)
        {
            StringBuilder bld;
            switch (receiver)
            {
                case Constants.DocReceiver.Kunde:
                    switch (type)
                    {
                        case Constants.MailType.Email:
                            bld = new StringBuilder();
                            bld.Append(this.KundeMail);
                            break;
                        case Constants.MailType.Fax:
                            bld = new StringBuilder();
                            Profile profile = MainController.Instance.ActProfile;
                            bld.Append(profile.FaxEmpfaengerPrefix);
                            if (profile.FaxEmpfaengerFaxnummer)
                            {
                                bld.Append(this.KundeFax);
                            }
                            bld.Append(profile.FaxEmpfaengerSuffix);
                            break;
                        default:
                            bld = null;
                            break;
                    }
                    break;
                case Constants.DocReceiver.Agentur:
                    switch (type)
                    {
                        case Constants.MailType.Email:
                            bld = new StringBuilder();
                            bld.Append(this.AgenturMail);
                            break;
                        case Constants.MailType.Fax:
                            bld = new StringBuilder();
                            Profile profile = MainController.Instance.ActProfile;
                            bld.Append(profile.FaxEmpfaengerPrefix);
                            if (profile.FaxEmpfaengerFaxnummer)
                            {
                                bld.Append(this.AgenturFax);
                            }
                            bld.Append(profile.FaxEmpfaengerSuffix);
                            break;
                        default:
                            bld = null;
                            break;
                    }
                    break;
                case Constants.DocReceiver.Allgemein:
                    bld = new StringBuilder();
                    bld.Append("");
                    break;
                default:
                    bld = null;
                    break;

            }
            return bld.ToString();
        }

        /// <summary>
        /// GetPropValue can return null for a missing property, which the null checks in
        /// DocumentFactory and HtmlMail rely on. A null KundeMail or AgenturMail is what makes
        /// GetEmailReceivers leave that receiver out.
        /// </summary>
        public override void Read(Document doc)
        {
            base.Read(doc);
            this.AgenturFax = Utilities.GetPropValue(Constants.AGENTURFAX, doc);
            this.KundeFax = Utilities.GetPropValue(Constants.KUNDEFAX, doc);
            this.AgenturMail = Utilities.GetPropValue(Constants.AGENTURMAIL, doc);
            this.KundeMail = Utilities.GetPropValue(Constants.KUNDEMAIL, doc);
            this.KundeName = Utilities.GetPropValue(Constants.KUNDENAME, doc);
            this.KundeAnrede = Utilities.GetPropValue(Constants.KUNDEANREDE, doc);
        }

        /// <summary>
        /// Only the base properties are written: the type code, email body and VarText. Addresses,
        /// fax numbers, the customer name and salutations read above are not stored back.
        /// </summary>
        public override void Write()
        {
            base.Write();
        }

        /// <summary>
        /// Virtual so that a type such as BenutzerdefiniertDocumentData can replace the stored
        /// salutation with fixed text.
        /// </summary>
        public virtual String KundeAnrede { get; set; }

        public virtual String AgenturAnrede { get; set; }
    }
}
