namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// The profile in use, its language and its mappings.
    /// </summary>
    public class TabProfile : TabBase
    {
    }
}
