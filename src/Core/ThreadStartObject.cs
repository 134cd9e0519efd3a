/*
 * Holds a DocumentData and a Profile together so both can travel as one object.
 */
namespace RalriLio.Office.WordAddin.Core
{
    public class ThreadStartObject
    {
        public RalriLio.Office.WordAddin.Doctypes.DocumentData DocumentData { get; set; }
        public RalriLio.Office.WordAddin.PDF.Profile Profile { get; set; }
    }
}
