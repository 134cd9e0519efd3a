/*
 * Chooses and builds the DocumentData subclass that fits a Word document. If the document carries
 * a type code property, that code selects the class. Otherwise the presence of certain number
 * properties decides, with the user-defined type as the last resort. Each class built here reads
 * its properties in its constructor, so the returned object is ready to use.
 */
using System;

using Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.Doctypes
{
    public sealed class DocumentFactory
    {
        /// <summary>
        /// Both branches assign an instance on every path: unknown codes and documents lacking
        /// every checked property give a BenutzerdefiniertDocumentData.
        /// </summary>
        public static DocumentData CreateByDoc(Document doc)
        {
            DocumentData documentData = null;
            string value = Utilities.GetPropValue(Constants.DOCTYPE, doc);

            if (value != null)
            {
                // Convert.ToInt16 throws FormatException for a non-numeric value and
                // OverflowException outside -32768 to 32767. Neither exception is caught here.
                int code = Convert.ToInt16(value);
                switch (code)
                {
                    case (int)Constants.DocumentType.Auftragsverwaltung:
                        documentData = new AuftragDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.Rechnung:
                        documentData = new RechnungDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.Materialwirtschaft:
                        documentData = new MaterialwirtschaftDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.IVISDokument:
                        documentData = new IVISDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.Fremdarbeitsanfragen:
                        documentData = new FremdarbeitsanfragenDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.Fremdarbeitsbestellung:
                        documentData = new FremdarbeitsbestellungDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.Fremdarbeitslieferschein:
                        documentData = new FremdarbeitslieferscheinDocumentData(doc);
                        break;
                    case (int)Constants.DocumentType.DruckX:
                        documentData = new DruckXDocumentData(doc);
                        break;
                    default:
                        documentData = new BenutzerdefiniertDocumentData(doc);
                        break;
                }
            }
            else
            {
                // The inferred type is not written back here; the type code property appears only
                // once Write is called on the result. All candidate properties are read before the
                // checks, and the invoice number is read inline in the first condition.
                String bestellnummer = Utilities.GetPropValue(Constants.BESTELLNUMMER, doc);
                String auftragsnummer = Utilities.GetPropValue(Constants.AUFTRAGSNUMMER, doc);
                String kalkulationsnummer = Utilities.GetPropValue(Constants.KALKULATIONSNUMMER, doc);
                String pauftragsbezeichnung = Utilities.GetPropValue(Constants.PAUFTRAGSBEZEICHNUNG, doc);

                // Order of checks matters: invoice number beats order number, which beats the
                // external order title, then purchase order number, then calculation number.
                // IVISDokument, Fremdarbeitslieferschein and DruckX are never inferred this way.
                if (Utilities.GetPropValue(Constants.RECHNUNGSNUMMER, doc) != null)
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
        /// Builds one instance of each of the nine document types, all reading the active document,
        /// in a fixed order. The shown types with a ToString override give localized names.
        /// DruckXDocumentData has no such override, so it shows its enum name through
        /// DocumentDataBase.ToString.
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
