/*
 * Drives the Optionen dialog from end to end. Most tests start Word on a fresh document, find the
 * Optionen button in the add-in's menu and execute it inside a DialogAnswerer, whose callback
 * fills in and closes the forms it is handed. Afterwards they check the settings in MainController
 * and the profile file on disk. DefaultSettings resets the settings and clears the active profile
 * before and after each test, because both are shared by the whole process. SavedProfile writes a
 * profile and points UsedProfile at it before Word starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.Prefs;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.Tests
{
    /// <summary>Starts and ends a test with the process-global settings at their defaults.</summary>
    internal sealed class DefaultSettings : IDisposable
    {
        /// <summary>
        /// Reset puts every setting back to its default, and clearing ActProfile drops any profile
        /// a previous test left active.
        /// </summary>
        public DefaultSettings()
        {
            Properties.Settings.Default.Reset();
            MainController.Instance.ActProfile = null;
        }

        /// <summary>
        /// Runs even when the test fails, because each test wraps its body in a using block.
        /// </summary>
        public void Dispose()
        {
            Properties.Settings.Default.Reset();
            MainController.Instance.ActProfile = null;
        }
    }

    public class PreferencesTests
    {
        /// <summary>Writes a profile and makes it the one in use.</summary>
        private static string SavedProfile(string folder, Action<Profile> fill)
        {
            // The random file name keeps the profiles of different tests apart, even when they
            // share a folder.
            Profile profile = new Profile { SavePath = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".ppw") };
            // Loading the file sets UsedProfile to the one it holds.
            MainController.Instance.Settings.UsedProfile = profile.SavePath;
            // fill runs before SaveBinary, so its changes are written into the file.
            fill(profile);
            profile.SaveBinary();
            return profile.SavePath;
        }

        private static Word.Application Word(string folder)
        {
            // Opens a new Brief.docx with one paragraph and no document properties; the returned
            // application is where Optionen looks for its menu.
            return TestDocuments.StartWord(TestDocuments.WriteDocx(folder, "Brief.docx", new Dictionary<string, string>(), new[] { "Hallo" }));
        }

        private static CommandBarButton Optionen(Word.Application word)
        {
            // Searches the active menu bar, including sub-controls, for a visible popup tagged
            // EvlavelMenu. Single then needs exactly one button captioned Optionen.
            CommandBarPopup popup = (CommandBarPopup)word.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, Type.Missing, "EvlavelMenu", true, true);
            return popup.Controls.OfType<CommandBarButton>().Single(b => b.Caption == "Optionen");
        }

        private static Button Button(Control parent, string text)
        {
            // Searches depth-first: a direct child button with the text wins, otherwise each child
            // control is searched in turn, and null comes back if nothing matches.
            return parent.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text)
                ?? parent.Controls.Cast<Control>().Select(c => Button(c, text)).FirstOrDefault(b => b != null);
        }

        [Fact]
        public void OptionenSavesEachTabsChangeIntoTheProfileFileAndTheSettings()
        {
            // The answerer changes one field on every tab and the name of the profile's logo, then
            // presses OK. The asserts check that each change reached either the settings or the
            // saved file.
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                string ppw = SavedProfile(folder, p => p.Logos.Add(new Logo { Bezeichnung = "Kopf" }));
                Word.Application word = Word(folder);

                using (new DialogAnswerer(f =>
                {
                    Preferences prefs = (Preferences)f;
                    prefs.TabAllgemein.checkBoxAutoClose.Checked = true;
                    prefs.TabE_Mail.textBoxMailEinleitungstext.Text = "anbei erhalten Sie";
                    prefs.TabFax.textBoxFaxBetreffPrefix.Text = "FAX:";
                    ((Logo)prefs.MyProfile.Logos[0]).LogoEdit.textBoxBezeichnung.Text = "Fuß";
                    prefs.TabPersonalSettings.textBoxAbsenderName.Text = "Erika Muster";
                    prefs.TabPDF.HasPdfBackground = true;
                    prefs.TabPDF.PdfBackgroundPath = Path.Combine(folder, "hintergrund.pdf");
                    // Index 1 of the language list is expected to be saved as "en" below.
                    prefs.TabProfile.comboBoxSprache.SelectedIndex = 1;
                    Button(prefs, "OK").PerformClick();
                }))
                    Optionen(word).Execute();

                Assert.Equal("Erika Muster", MainController.Instance.Settings.AbsenderName);
                Assert.Equal("en", MainController.Instance.Settings.Sprache);
                // Saving keeps the file that SavedProfile wrote as the active profile.
                Assert.Equal(ppw, MainController.Instance.ActProfile.SavePath);
                // The profile is read back from disk, so only values that were really saved pass.
                Profile saved = Profile.LoadBinaryProfile(ppw);
                Assert.True(saved.AllgemeinDocumentAutoClose);
                Assert.Equal("anbei erhalten Sie", saved.MailEinleitungstext);
                Assert.Equal("FAX:", saved.FaxBetreffPrefix);
                Assert.Equal("Fuß", ((Logo)Assert.Single(saved.Logos)).Bezeichnung);
                Assert.True(saved.HasPdfBackground);
                Assert.Equal(Path.Combine(folder, "hintergrund.pdf"), saved.PdfBackgroundPath);
                Assert.Equal("en", saved.Sprache);
            }
        }

        [Fact]
        public void OptionenOnANewProfileKeepsTheLanguageInUseAndSavesATypedBackgroundPath()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                // No profile is saved here, so the dialog works on a new one, and pressing OK
                // brings up a save dialog. The answerer tells that dialog apart from Preferences
                // by its type.
                string ppw = Path.Combine(folder, "neu.ppw"), background = Path.Combine(folder, "hintergrund.pdf");
                Word.Application word = Word(folder);
                // Before the dialog runs, this checks the three page choices in the combo box of a
                // logo's editor.
                Assert.Equal(new[] { "Alle Seiten", "Erste Seite", "Folgende Seiten" },
                    new LogoEdit(new Logo()).Controls.OfType<ComboBox>().Single().Items.Cast<object>().Select(i => i.ToString()));

                using (new DialogAnswerer(f =>
                {
                    Preferences prefs = f as Preferences;
                    if (prefs == null)
                    {
                        // The save dialog asks for the new profile's file.
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ppw;
                        Button(f, "Save").PerformClick();
                        return;
                    }
                    // The PDF tab is selected first so that its file selector is on screen when
                    // the path is typed.
                    TabPage page = (TabPage)prefs.TabPDF.Parent;
                    ((TabControl)page.Parent).SelectedTab = page;
                    prefs.TabPDF.HasPdfBackground = true;
                    TextBox box = prefs.TabPDF.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<FileSelector>()).Single().textBoxPath;
                    // The box gets focus, the text and the Modified flag as if the path were
                    // typed, and focus then moves to OK before the click. The path never comes
                    // through a file dialog.
                    box.Focus();
                    box.Text = background;
                    box.Modified = true;
                    Button(prefs, "OK").Focus();
                    Button(prefs, "OK").PerformClick();
                }))
                    Optionen(word).Execute();

                // The language in use stays "de", and the new profile file, read as text, holds
                // the language and the typed path as XML elements.
                Assert.Equal("de", MainController.Instance.Settings.Sprache);
                string xml = File.ReadAllText(ppw);
                Assert.Contains("<Sprache>de</Sprache>", xml);
                Assert.Contains("<PdfBackgroundPath>" + background + "</PdfBackgroundPath>", xml);
            }
        }

        [Fact]
        public void OptionenOpensAndSavesWithAnEngineOrPrinterNotInstalledAndASignatureWithoutRtf()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                // APPDATA points into the temp folder, so the signature folder holds only
                // Büro.htm, which has no .rtf file beside it.
                Environment.SetEnvironmentVariable("APPDATA", folder);
                Directory.CreateDirectory(Path.Combine(folder, "Microsoft", "Signatures"));
                File.WriteAllText(Path.Combine(folder, "Microsoft", "Signatures", "Büro.htm"), "<p>Gruß</p>");
                // The empty fill saves the defaults. The Replace calls below expect PDFEngine 1
                // and empty printer and signature elements in that XML, and any pattern that is
                // missing leaves its value unchanged.
                string ppw = SavedProfile(folder, p => { });
                // Loading the profile file puts these into the settings.
                File.WriteAllText(ppw, File.ReadAllText(ppw).Replace("<PDFEngine>1<", "<PDFEngine>0<").Replace("<CurrentSelectedPrinter></CurrentSelectedPrinter>", "<CurrentSelectedPrinter>Alter Drucker</CurrentSelectedPrinter>")
                    .Replace("<SignaturTyp>0<", "<SignaturTyp>1<").Replace("<OutlookSignatur></OutlookSignatur>", "<OutlookSignatur>Büro</OutlookSignatur>"));
                Word.Application word = Word(folder);

                using (DialogAnswerer answerer = new DialogAnswerer(f =>
                {
                    Preferences prefs = (Preferences)f;
                    TabPage page = (TabPage)prefs.TabPersonalSettings.Parent;
                    ((TabControl)page.Parent).SelectedTab = page;
                    // The last file selector on the personal settings tab gets focus and then
                    // loses it to OK while it is still untouched.
                    FileSelector hotFolder = prefs.TabPersonalSettings.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<FileSelector>()).Last();
                    hotFolder.textBoxPath.Focus();
                    Button(prefs, "OK").Focus();
                    Button(prefs, "OK").PerformClick();
                }))
                {
                    Optionen(word).Execute();
                    // Seen holds a single entry, so no other form was answered while the options
                    // were open and saved.
                    Assert.Equal(new[] { "Optionen: " }, answerer.Seen);
                }

                // Engine 0 from the file comes back as FreePDF and the printer as empty, while the
                // signature name is kept.
                Assert.Equal((int)Constants.PDFEngine.FreePDF, MainController.Instance.Settings.PDFEngine);
                Assert.Equal("", MainController.Instance.Settings.CurrentSelectedPrinter);
                Assert.Equal("Büro", MainController.Instance.Settings.OutlookSignatur);
                Assert.Equal(ppw, MainController.Instance.ActProfile.SavePath);
            }
        }

        [Fact]
        public void PasswordOpensTheOptionsOnlyWhenItsMD5IsTheProfilesPassword()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                // The profile stores the MD5 of the password, not its text.
                SavedProfile(folder, p => { p.NeedsPassword = true; p.Password = Utilities.MD5("geheim"); });
                Word.Application word = Word(folder);

                // Each entry runs the menu command once. The answerer types the entry into the
                // password form and confirms every form it gets with OK.
                foreach (string entry in new[] { "geheim", "falsch" })
                {
                    using (DialogAnswerer answerer = new DialogAnswerer(f =>
                    {
                        PasswordForm passwordForm = f as PasswordForm;
                        if (passwordForm != null)
                            passwordForm.Password = entry;
                        f.DialogResult = DialogResult.OK;
                    }))
                    {
                        Optionen(word).Execute();
                        // The right password leads on to the options form, while a wrong one ends
                        // in the error message and the options never open.
                        Assert.Equal(entry == "geheim" ? new[] { "Passwort: ", "Optionen: " } : new[] { "Passwort: ", "Fehler: Das Passwort ist falsch!" }, answerer.Seen);
                    }
                }
            }
        }

        [Fact]
        public void LadenReplacesTheProfileAndEveryTabShowsTheLoadedOne()
        {
            using (new DefaultSettings())
            {
                string folder = TestDocuments.TempFolder();
                string ppw = SavedProfile(folder, p => { p.FaxBetreffPrefix = "FAX:"; p.Sprache = "cs"; p.Logos.Add(new Logo { Bezeichnung = "Kopf" }); });
                Word(folder);
                // The dialog is built directly on an empty profile and shown modeless, so the test
                // can press Laden on the Profile tab itself.
                using (Preferences prefs = new Preferences(new Profile()))
                {
                    prefs.Show();
                    TabPage page = (TabPage)prefs.TabProfile.Parent;
                    ((TabControl)page.Parent).SelectedTab = page;
                    using (new DialogAnswerer(f =>
                    {
                        // The open dialog's editable combo box takes the file path, and Open
                        // confirms it.
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ppw;
                        Button(f, "Open").PerformClick();
                    }))
                        Button(prefs.TabProfile, "Laden...").PerformClick();

                    // After loading, MyProfile and every tab show the loaded profile: its path,
                    // language index 2 for "cs", the fax prefix and the logo's name.
                    Assert.Equal(ppw, prefs.MyProfile.SavePath);
                    Assert.Equal(ppw, prefs.TabProfile.textBoxProfil.Text);
                    Assert.Equal(2, prefs.TabProfile.comboBoxSprache.SelectedIndex);
                    Assert.Equal("FAX:", prefs.TabFax.FaxBetreffPrefix);
                    Assert.Equal("Kopf", ((Logo)prefs.MyProfile.Logos[0]).LogoEdit.textBoxBezeichnung.Text);
                }
            }
        }
    }
}
