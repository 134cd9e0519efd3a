/*
 * Chooses the pages something applies to: every page, the first page, or the following pages.
 */
namespace RalriLio.Office.WordAddin.PDF
{
    public enum SeitenPosition
    {
        AlleSeiten,
        ErsteSeite,
        FolgendeSeiten
    }
}
