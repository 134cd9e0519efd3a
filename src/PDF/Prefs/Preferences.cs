using System.Windows.Forms;
using RalriLio.Office.WordAddin.Core.events;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// The options window: one tab page per settings tab over one profile.
    /// </summary>
    public class Preferences : Form, IPreferences
    {
        public delegate void ProfileChangedDelegate(object sender, ProfileEventArgs args);

        public event ProfileChangedDelegate ProfileChangedEvent;

        public IProfile MyProfile { get; set; }
        public TabAllgemein TabAllgemein { get; set; }
        public TabE_Mail TabE_Mail { get; set; }
        public TabFax TabFax { get; set; }
        public TabLogo TabLogo { get; set; }
        public TabPersonalSettings TabPersonalSettings { get; set; }
        public TabProfile TabProfile { get; set; }
    }
}
