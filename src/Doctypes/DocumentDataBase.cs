/*
 * Holds the data every document type shares: the type code, the email body and VarText. It moves
 * these values between the object and Word custom document properties. Read fills them from a
 * given document, and Write stores them in the active document, including the type code that
 * DocumentFactory later reads back.
 */
using System;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using RalriLio.Office.WordAddin.Doctypes;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public abstract class DocumentDataBase
    {
        protected Constants.DocumentType _DocType;

        /// <summary>
        /// These empty defaults hold only until Read runs, which replaces them with the property
        /// value or null. CreateEmailBody treats a null EmailBody as a request to use the profile
        /// intro, and an empty one as no intro.
        /// </summary>
        private string _EmailBody = "";
        private string _VarText = "";

        public String EmailBody
        {
            get
            {
                return _EmailBody;
            }
            set
            {
                _EmailBody = value;
            }
        }

        public String VarText
        {
            get
            {
                return _VarText;
            }
            set
            {
                _VarText = value;
            }
        }

        public Constants.DocumentType DocType
        {
            get
            {
                return this._DocType;
            }
        }

        public virtual void Read(Document doc)
        {
            this.EmailBody = Utilities.GetPropValue(Constants.EMAILBODY, doc);
            this.VarText = Utilities.GetPropValue(Constants.VARTEXT, doc);
        }

        public virtual void Write()
        {
            Document doc = Utilities.Application.ActiveDocument;
            // The type is stored as its enum number in string form, which DocumentFactory converts
            // back with Convert.ToInt16.
            Utilities.SetPropValue(doc, Constants.DOCTYPE, MsoDocProperties.msoPropertyTypeNumber, System.Convert.ToString((int)this.DocType));
            Utilities.SetPropValue(doc, Constants.EMAILBODY, MsoDocProperties.msoPropertyTypeString, this.EmailBody);
            Utilities.SetPropValue(doc, Constants.VARTEXT, MsoDocProperties.msoPropertyTypeString, this.VarText);

            // Marks the document as changed, so Word treats the new properties as unsaved.
            doc.Saved = false;
        }

        public override string ToString()
        {
            return DocType.ToString();
        }
    }
}
