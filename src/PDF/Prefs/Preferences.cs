/*
 * Collects edits to one profile and to the personal settings across seven tab controls, and writes
 * them out when OK is clicked. The constructor builds the tabs, gives each this window as its
 * IPreferences, and puts each in a page titled by the tab's Tag. The OK handler lets the fax and
 * PDF tabs save into the profile themselves, copies the other tabs' values into the profile and
 * the personal tab's values into the shared settings, then saves both, makes the profile the
 * active one and closes with OK. Cancel closes without any of this.
 */
using System;
using System.Drawing;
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
        public TabPDF TabPDF { get; set; }
        public TabProfile TabProfile { get; set; }

        /// <summary>
        /// Each tab loads the profile as it is created; the personal tab reads the settings.
        /// </summary>
        public Preferences(IProfile profile)
        {
            MyProfile = profile;
            TabAllgemein = new TabAllgemein(this);
            TabE_Mail = new TabE_Mail(this);
            TabFax = new TabFax(this);
            TabLogo = new TabLogo(this);
            TabPersonalSettings = new TabPersonalSettings(this);
            TabPDF = new TabPDF(this);
            TabProfile = new TabProfile(this);

            // The tab control spans 8 to 494 across and 8 to 440 down, and the buttons sit 8
            // pixels below it at y 448, ending 8 pixels from the right edge.
            TabControl tabControl = new TabControl { Location = new Point(8, 8), Size = new Size(486, 432) };
            foreach (TabBase tab in new TabBase[] { TabAllgemein, TabE_Mail, TabFax, TabLogo, TabPersonalSettings, TabPDF, TabProfile })
            {
                TabPage page = new TabPage((string)tab.Tag);
                page.Controls.Add(tab);
                tabControl.TabPages.Add(page);
            }
            // OK has no DialogResult of its own, so the window stays open until buttonOK_Click
            // sets one after all the saving has run.
            Button buttonOK = new Button { Text = "OK", Location = new Point(308, 448), Size = new Size(90, 26) };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // Cancel skips validation, so a field holding invalid input does not block closing.
            Button buttonCancel = new Button { Text = MultiLang.ml.ml_string(144, "Abbrechen"), DialogResult = DialogResult.Cancel, CausesValidation = false, Location = new Point(404, 448), Size = new Size(90, 26) };
            Text = "Optionen";
            ClientSize = new Size(502, 484);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { tabControl, buttonOK, buttonCancel });
        }

        /// <summary>
        /// Makes the given profile the one edited here and has every tab load it.
        /// </summary>
        public void ChangeProfile(IProfile profile)
        {
            // MyProfile is set before the event is raised, so handlers that read it see the new
            // profile.
            MyProfile = profile;
            ProfileChangedEvent(this, new ProfileEventArgs(profile));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            TabFax.SaveData(MyProfile);
            TabPDF.SaveData(MyProfile);
            MyProfile.AllgemeinDocumentAutoClose = TabAllgemein.AllgemeinDocumentAutoClose;
            MyProfile.DeleteLogosAfterPrint = TabAllgemein.DeleteLogosAfterPrint;
            MyProfile.NeedsPassword = TabAllgemein.PasswordYesNo;
            MyProfile.Password = TabAllgemein.Password;
            MyProfile.MailKommaNachAnrede = TabE_Mail.MailKommaNachAnrede;
            MyProfile.MailLeerzeileAmAnfangDesMailtextes = TabE_Mail.MailLeerzeileAmAnfangDesMailtextes;
            MyProfile.MailEinleitungstext = TabE_Mail.MailEinleitungstext;
            MyProfile.MailSchlusstext = TabE_Mail.MailSchlusstext;
            MyProfile.EmailEngine = TabE_Mail.EmailEngine;
            MyProfile.EmailFontName = TabE_Mail.EmailFontName;
            MyProfile.EmailFontSize = TabE_Mail.EmailFontSize;

            SettingsFacade settings = MainController.Instance.Settings;
            settings.AbsenderEmail = TabPersonalSettings.EMail;
            settings.AbsenderName = TabPersonalSettings.AbsenderName;
            // The signature type and the PDF engine are stored in the settings as integer values.
            settings.SignaturTyp = (int)TabPersonalSettings.Signaturtyp;
            settings.EigeneSignatur = TabPersonalSettings.OwnSignature;
            settings.OutlookSignatur = TabPersonalSettings.OutlookSignatur;
            settings.PDFEngine = (int)TabPersonalSettings.PDFEngine;
            settings.PDFOutputPath = TabPersonalSettings.OutputPath;
            settings.PDFHotfolderPath = TabPersonalSettings.HotFolderPath;
            settings.CurrentSelectedPrinter = TabPersonalSettings.CurrentSelectedPrinter;
            // MultiLang reads the language from the settings on every lookup, so texts switch to
            // the profile's language from the next lookup on.
            settings.Sprache = MyProfile.Sprache;
            // A loaded profile becomes the one in use; a new one gets its path from SaveBinary.
            if (MyProfile.SavePath != null)
                settings.UsedProfile = MyProfile.SavePath;
            MyProfile.SaveBinary();
            settings.Save();
            // The cast requires MyProfile to be a Profile instance; the saved profile then becomes
            // the controller's current one.
            MainController.Instance.ActProfile = (Profile)MyProfile;
            DialogResult = DialogResult.OK;
        }
    }
}
