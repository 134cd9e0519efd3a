/*
 * Base control for preference tabs. SetPreferences stores the preferences object, subscribes to
 * its profile-change event and loads its current profile at once. Each later change reloads
 * through LoadData, which derived tabs can override. Load errors are rethrown with a localized
 * message prefix.
 */
using RalriLio.Office.WordAddin.Core.events;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    public class TabBase : UserControl
    {
        public IProfile Profile { get; private set; }
        public IPreferences Prefs { get; private set; }
        protected ErrorProvider errorProvider { get; private set; }

        public TabBase()
        {
            this.InitializeComponent();
            errorProvider = new ErrorProvider();
        }

        public void SetPreferences(IPreferences prefs)
        {
            Prefs = prefs;
            Prefs.ProfileChangedEvent += onProfileChanged;
            // The tab is filled right away rather than waiting for the first change event.
            LoadData(Prefs.MyProfile);
        }

        public void onProfileChanged(object sender, ProfileEventArgs args)
        {
            LoadData(args.Profile);
        }

        public virtual void LoadData(IProfile profile)
        {
            try
            {
                Profile = profile;
            }
            catch (Exception e)
            {
                // Only the inner message is kept; the original exception is not attached as inner
                // exception.
                throw new System.Exception(MultiLang.ml.ml_string(128,"Fehler beim Laden des Profils ") + e.Message);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabBase));
            this.SuspendLayout();
            // 
            // TabBase
            // 
            this.Name = "TabBase";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
    }
}
