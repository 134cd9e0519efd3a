namespace RalriLio.Office.WordAddin.PDF
{
public interface IProfile
{
    #region Properties

    /// <summary>
    /// Untyped list, so the compiler does not check what is stored here and readers have to cast
    /// each element.
    /// </summary>
    System.Collections.ArrayList Logos
    {
        get;
        set;
    }

    /**
     * die für dieses Profil verwendeten Mappings
     * */
    System.Collections.Generic.List<RalriLio.Office.WordAddin.PDF.mapping.ProfileMapping> ProfileMappings
    {
        get;
        set;
    }

    /**
     * Legt fest, ob beim Ausgeben des PDFs zusätzliche Mappings für die jeweiligen
     * Empfänger berücksichtigt werden sollen
     * */
    bool MappingActive
    {
        get;
        set;
    }

    // Gibt an, ob als Hintergrund zusätzliche PDF-Seiten gemappt werden sollen
    bool HasPdfBackground
    {
        get;
        set;
    }

    // Pfad zur PDF-Datei, welche als Hintergrund verwendet werden soll
    string PdfBackgroundPath
    {
        get;
        set;
    }

    /// <summary>
    /// Read together with NeedsPassword, which decides whether a password is required at all.
    /// </summary>
    string Password
    {
        get;
        set;
    }

    // Gibt an, ob beim Erstellen eines PDFs ein Passwort zum öffnen benötigt wird
    bool NeedsPassword
    {
        get;
        set;
    }

    bool Changed
    {
        get;
        set;
    }

    string SavePath
    {
        get;
        set;
    }

    bool AllgemeinDocumentAutoClose
    {
        get;
        set;
    }

    bool DeleteLogosAfterPrint
    {
        get;
        set;
    }

    bool MailKommaNachAnrede
    {
        get;
        set;
    }

    // Wird benutzt, damit man weiss welche Email-Engine genutzt wird: Direkt oder Outlook
    Constants.EmailEngine EmailEngine
    {
        get;
        set;
    }

    bool MailLeerzeileAmAnfangDesMailtextes
    {
        get;
        set;
    }

    string MailEinleitungstext
    {
        get;
        set;
    }

    string MailSchlusstext
    {
        get;
        set;
    }

    string FaxEmpfaengerPrefix
    {
        get;
        set;
    }

    bool FaxEmpfaengerFaxnummer
    {
        get;
        set;
    }

    string FaxEmpfaengerSuffix
    {
        get;
        set;
    }

    string FaxBetreffPrefix
    {
        get;
        set;
    }

    bool FaxBetreffFaxnummer
    {
        get;
        set;
    }

    bool FaxBetreffBetreff
    {
        get;
        set;
    }

    string FaxBetreffSuffix
    {
        get;
        set;
    }

    string Sprache
    {
        get;
        set;
    }

    /**
     *  wird nur beim Direkten Mailssenden verwendet um zu bestimmen welchen SMTP-Server man verwenden soll
     */
    string CustomMailServer
    {
        get;
        set;
    }

    string EmailFontName
    {
        get;
        set;
    }

    /// <summary>
    /// Kept as text, so it has to be parsed before use and may be empty or not numeric.
    /// </summary>
    string EmailFontSize
    {
        get;
        set;
    }

    #endregion

    #region Methods
    
    void SaveBinary();

    void Save();

    #endregion
}
}
