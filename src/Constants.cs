/*
 * Shared names and choices for the add-in: the menu tag and captions, the keys of the custom
 * document variables that carry per-document data (order, invoice, calculation and recipient
 * details), and enumerations for document type, receiver, PDF engine, signature, mail engine and
 * mail type.
 */
namespace RalriLio.Office.WordAddin
{
public static class Constants
{
    /// <summary>
    /// Name of the Windows environment variable that holds the per-user application data folder.
    /// </summary>
    public const string APPDATADIR = "APPDATA";
    public const string MENU_TAG = "EvlavelMenu";
    /// <summary>
    /// The ampersand marks the next letter as the keyboard accelerator when the caption is shown in
    /// an Office menu.
    /// </summary>
    public const string MENU_CAPTION = "&Evlavel";

    public const string MENU_PDF_ERSTELLEN = "&PDF erstellen und mailen";
    public const string MENU_SETTINGS = "Dokumentvorlage bearbeiten";

    public const string EIGENE_SIGNATUR = "Eigene Signatur";

    /// Signifikante Bezeichnung für Dokumentbenutzerdefinierte Variabeln

    ///benutzerdefinierter Name der das auszugene Dokument benennt
    public const string VARTEXT = "PP_Addin_Dokumentbezeichnung";
    
    ///Indiziert den Typ des Dokumentes
    public const string DOCTYPE = "PP_Addin_Dokumenttyp";


    ///Dokument Daten///
    public const string EMAILBODY = "PP_Addin_Einleitungstext";

    /// <summary>
    /// All document variable keys share the PP_Addin_ prefix; changing one of these strings means
    /// documents that already carry the old name no longer match it.
    /// </summary>
    public const string AUFTRAGSNUMMER = "PP_Addin_Auftragsnummer";
    public const string AUFTRAGSBEZEICHNUNG = "PP_Addin_Auftragsbezeichnung";
    public const string BESTELLNUMMER = "PP_Addin_Bestellnummer";

    public const string KUNDEMAIL = "PP_Addin_Kunde_Mail";
    public const string KUNDEANREDE = "PP_Addin_Kunde_Anrede";

    public const string AGENTURMAIL = "PP_Addin_Agentur_Mail";
    public const string AGENTURANREDE = "PP_Addin_Agentur_Anrede";

    public const string KUNDEFAX = "PP_Addin_Kunde_Fax";
    public const string AGENTURFAX = "PP_Addin_Agentur_Fax";

    public const string AGENTURNAME = "PP_Addin_Agentur_Name";
    public const string KUNDENAME = "PP_Addin_Kunde_Name";

    #region Variablen Rechnung
    public const string RECHNUNGSNUMMER = "PP_Addin_Rechnungsnummer";
    #endregion
    #region VaraiblenFremdarbeitsanfrage
    public const string KALKULATIONSNUMMER = "PP_Addin_Kalkulationsnummer";
    public const string KALKULATIONSBEZEICHNUNG = "PP_Addin_Kalkulationsbezeichnung";

    public const string PAUFTRAGSNUMMER = "PP_Addin_PAuftragsnummer";
    public const string PAUFTRAGSBEZEICHNUNG = "PP_Addin_PAuftragsbezeichnung";
    #endregion

    /// <summary>
    /// Members are numbered from zero in declaration order, so Rechnung is 4; inserting or
    /// reordering members shifts the number of every later member.
    /// </summary>
    public enum DocumentType
    {
        Benutzerdefiniert,
        Auftragsverwaltung,
        Materialwirtschaft,
        IVISDokument,
        Rechnung,
        Fremdarbeitsanfragen,
        Fremdarbeitsbestellung,
        Fremdarbeitslieferschein,
        DruckX,
    }

    public enum DocReceiver
    {
        Kunde,
        Agentur,
        Allgemein,
    }

    /// <summary>
    /// FreePDF is 0 and Printer is 3.
    /// </summary>
    public enum PDFEngine
    {
        FreePDF,
        MSPDFAddin,
        HotFolder,
        Printer
    }
    public enum SignaturTyp
    {
        Eigene,
        Outlook,
        Keine,
    }
    public enum EmailEngine
    {
        Direkt,
        MSOutlook,
    }
    public enum MailType
    {
        Email,
        Fax,
    }
}
}
