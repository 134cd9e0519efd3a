using System.Windows.Forms;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// Edits the active document's type and texts.
    /// </summary>
    public class PPVorlageEdit : Form
    {
        public static void Open()
        {
        }
    }
}
