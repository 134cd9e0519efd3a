using System;

using Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.Doctypes
{
    /// <summary>
    /// Chooses the document data class from the stored type code, or infers it from which
    /// identifying properties exist.
    /// </summary>
    public sealed class DocumentFactory
    {
        public static DocumentData CreateByDoc(Document doc)
        {
            DocumentData documentData = null;
            string value = Utilities.GetPropValue("PP_Addin_Dokumenttyp", doc);

            if (value != null)
            {
                // A non-numeric or out-of-range Int16 value throws here. Unknown numbers fall back
                // to the user-defined type.
                int code = Convert.ToInt16(value);
                switch (code)
                {
                    case 1:
                        documentData = new AuftragDocumentData(doc);
                        break;
                    case 4:
                        documentData = new RechnungDocumentData(doc);
                        break;
                    case 2:
                        documentData = new MaterialwirtschaftDocumentData(doc);
                        break;
                    case 3:
                        documentData = new IVISDocumentData(doc);
                        break;
                    case 5:
                        documentData = new FremdarbeitsanfragenDocumentData(doc);
                        break;
                    case 6:
                        documentData = new FremdarbeitsbestellungDocumentData(doc);
                        break;
                    case 7:
                        documentData = new FremdarbeitslieferscheinDocumentData(doc);
                        break;
                    case 8:
                        documentData = new DruckXDocumentData(doc);
                        break;
                    default:
                        documentData = new BenutzerdefiniertDocumentData(doc);
                        break;
                }
            }
            else
            {
                String bestellnummer = Utilities.GetPropValue("PP_Addin_Bestellnummer", doc);
                String auftragsnummer = Utilities.GetPropValue("PP_Addin_Auftragsnummer", doc);
                String kalkulationsnummer = Utilities.GetPropValue("PP_Addin_Kalkulationsnummer", doc);
                String pauftragsbezeichnung = Utilities.GetPropValue("PP_Addin_PAuftragsbezeichnung", doc);

                // Order of checks matters: invoice number beats order number, which beats the
                // external order title, then order number, then calculation number. Type 3 and
                // types 7 and 8 are never inferred this way.
                if (Utilities.GetPropValue("PP_Addin_Rechnungsnummer", doc) != null)
                {
                    documentData = new RechnungDocumentData(doc);
                }
                else if (auftragsnummer != null)
                {
                    documentData = new AuftragDocumentData(doc);
                }
                else if (pauftragsbezeichnung != null)
                {
                    documentData = new FremdarbeitsbestellungDocumentData(doc);
                }
                else if (bestellnummer != null)
                {
                    documentData = new MaterialwirtschaftDocumentData(doc);
                }
                else if (kalkulationsnummer != null)
                {
                    documentData = new FremdarbeitsanfragenDocumentData(doc);
                }
                else
                {
                    documentData = new BenutzerdefiniertDocumentData(doc);
                }
            }
            return documentData;
        }

        /// <summary>
        /// Builds one instance of every type from the active document, each reading its own
        /// properties.
        /// </summary>
        public static System.Collections.ObjectModel.Collection<DocumentDataBase> GetList()
        {
            Document doc = Utilities.Application.ActiveDocument;
            return new System.Collections.ObjectModel.Collection<DocumentDataBase>
			{
				new AuftragDocumentData(doc),
				new RechnungDocumentData(doc),
				new MaterialwirtschaftDocumentData(doc),
				new BenutzerdefiniertDocumentData(doc),
				new IVISDocumentData(doc),
				new FremdarbeitsanfragenDocumentData(doc),
				new FremdarbeitsbestellungDocumentData(doc),
				new FremdarbeitslieferscheinDocumentData(doc),
                new DruckXDocumentData(doc)
			};
        }
    }
}
