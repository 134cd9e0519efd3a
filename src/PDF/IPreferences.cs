namespace RalriLio.Office.WordAddin.PDF
{
/// <summary>
/// Exposes the active profile together with the six settings tabs, so code outside the window can
/// read or replace each tab and hear about profile changes.
/// </summary>
public interface IPreferences
{

    #region Fields

    // Die Einstellungen, wie genau die PDFs gemailt und ausgegeben werden sollen
    IProfile MyProfile
    {
        get;
        set;
    }

    /**
     * Delegate Setup, damit das Verändern eines Profils bemerkt/ Verarbeitet wird
     */
    event PDF.Prefs.Preferences.ProfileChangedDelegate ProfileChangedEvent;

    RalriLio.Office.WordAddin.PDF.Prefs.TabAllgemein TabAllgemein
    {
        get;
        set;
    }

    RalriLio.Office.WordAddin.PDF.Prefs.TabE_Mail TabE_Mail
    {
        get;
        set;
    }

    RalriLio.Office.WordAddin.PDF.Prefs.TabFax TabFax
    {
        get;
        set;
    }

    RalriLio.Office.WordAddin.PDF.Prefs.TabLogo TabLogo
    {
        get;
        set;
    }

    RalriLio.Office.WordAddin.PDF.Prefs.TabPersonalSettings TabPersonalSettings
    {
        get;
        set;
    }

    RalriLio.Office.WordAddin.PDF.Prefs.TabProfile TabProfile
    {
        get;
        set;
    }

    #endregion
}
}
