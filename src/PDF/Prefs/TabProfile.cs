/*
 * Shows the current profile's file path, hands a new or loaded profile to
 * Preferences.ChangeProfile, and edits the profile's language, mapping switch and mappings.
 * LoadData fills every control from a profile; a control whose value changes raises its handler,
 * and the handlers write into Profile, so the controls and Profile share state. The mapping list
 * box holds the profile's own ProfileMapping objects, and the keyword, path and type editors write
 * into whichever of them is selected, or into none when nothing is. Adding and deleting a mapping
 * change the profile's list and the list box together.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RalriLio.Office.WordAddin.PDF.mapping;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// The profile in use, its language and its mappings. Language, MappingActive and the
    /// mappings are edited in place in the profile.
    /// </summary>
    public class TabProfile : TabBase
    {
        public TextBox textBoxProfil;
        public ComboBox comboBoxSprache;
        public CheckBox checkBoxMappingActive;
        /// <summary>
        /// Holds the same objects as the profile's ProfileMappings, in the same order, since both
        /// are filled, added to and removed from together.
        /// </summary>
        public ListBox listBoxMappings;
        private TextBox textBoxKeyword;
        private FileSelector fileSelectorMapping;
        private ComboBox comboBoxMappingType;

        public TabProfile(IPreferences prefs)
        {
            Tag = "Profil";
            textBoxProfil = new TextBox { ReadOnly = true, Location = new Point(70, 21), Size = new Size(372, 22) };
            Button buttonNeu = new Button { Text = "Neu", Location = new Point(70, 50), Size = new Size(90, 26) };
            buttonNeu.Click += new EventHandler(buttonNeu_Click);
            Button buttonLaden = new Button { Text = "Laden...", Location = new Point(166, 50), Size = new Size(90, 26) };
            buttonLaden.Click += new EventHandler(buttonLaden_Click);
            GroupBox groupBoxProfil = new GroupBox { Text = "Profil", Location = new Point(8, 8), Size = new Size(454, 86) };
            groupBoxProfil.Controls.AddRange(new Control[] { new Label { Text = "Datei:", Location = new Point(12, 24), Size = new Size(56, 20) }, textBoxProfil, buttonNeu, buttonLaden });

            // Shown by Text, the language's own name: CultureInfoVO.ToString is empty while no
            // language is set, and this list is where it gets set.
            comboBoxSprache = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Text", Location = new Point(110, 105), Size = new Size(200, 22) };
            // LoadData looks codes up in an array with these four codes in this order, so both
            // must change together; each culture's Name gives back its code, which the language
            // handler stores.
            foreach (string name in new[] { "de", "en", "cs", "sl" })
                comboBoxSprache.Items.Add(new CultureInfoVO(new CultureInfo(name).NativeName, new CultureInfo(name)));
            comboBoxSprache.SelectedIndexChanged += new EventHandler(comboBoxSprache_SelectedIndexChanged);
            checkBoxMappingActive = new CheckBox { Text = "Mapping aktiv", Location = new Point(12, 136), Size = new Size(300, 22) };
            checkBoxMappingActive.CheckedChanged += new EventHandler(checkBoxMappingActive_CheckedChanged);

            listBoxMappings = new ListBox { DisplayMember = "Keyword", Location = new Point(12, 22), Size = new Size(180, 196) };
            listBoxMappings.SelectedIndexChanged += new EventHandler(listBoxMappings_SelectedIndexChanged);
            textBoxKeyword = new TextBox { Location = new Point(200, 40), Size = new Size(242, 22) };
            textBoxKeyword.TextChanged += new EventHandler(textBoxKeyword_TextChanged);
            fileSelectorMapping = new FileSelector { FileFilter = "PPW (*.PPW) | *.ppw", Location = new Point(200, 88), Size = new Size(242, 24) };
            // Listening on the inner text box updates the selected mapping's path on each change
            // of that text.
            fileSelectorMapping.textBoxPath.TextChanged += new EventHandler(fileSelectorMapping_TextChanged);
            comboBoxMappingType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(200, 138), Size = new Size(242, 22) };
            // In the order of ProfileMapping.MappingType, so an index is a type.
            comboBoxMappingType.Items.AddRange(new object[] { new MappingTypeVO("PPAuftragskategorie"), new MappingTypeVO("PPAuftragsgruppe") });
            comboBoxMappingType.SelectedIndexChanged += new EventHandler(comboBoxMappingType_SelectedIndexChanged);
            Button buttonMappingNeu = new Button { Text = "Neu", Location = new Point(200, 190), Size = new Size(90, 26) };
            buttonMappingNeu.Click += new EventHandler(buttonMappingNeu_Click);
            Button buttonMappingLoeschen = new Button { Text = "Löschen", Location = new Point(296, 190), Size = new Size(90, 26) };
            buttonMappingLoeschen.Click += new EventHandler(buttonMappingLoeschen_Click);
            GroupBox groupBoxMappings = new GroupBox { Text = "Mappings", Location = new Point(8, 164), Size = new Size(454, 228) };
            groupBoxMappings.Controls.AddRange(new Control[] { listBoxMappings,
                new Label { Text = "Schlüsselwort:", Location = new Point(200, 22), Size = new Size(240, 18) }, textBoxKeyword,
                new Label { Text = "Profil:", Location = new Point(200, 70), Size = new Size(240, 18) }, fileSelectorMapping,
                new Label { Text = "Mappingart:", Location = new Point(200, 120), Size = new Size(240, 18) }, comboBoxMappingType,
                buttonMappingNeu, buttonMappingLoeschen });

            Controls.AddRange(new Control[] { groupBoxProfil, new Label { Text = "Sprache:", Location = new Point(12, 108), Size = new Size(96, 20) }, comboBoxSprache, checkBoxMappingActive, groupBoxMappings });
            SetPreferences(prefs);
        }

        public override void LoadData(IProfile profile)
        {
            base.LoadData(profile);
            textBoxProfil.Text = profile.SavePath;
            // An empty profile language falls back to the settings language, and a code outside
            // the four gives -1, which leaves nothing selected. If the index changes, the language
            // handler writes the code into Profile.Sprache, so a fallback language becomes the
            // profile's own.
            comboBoxSprache.SelectedIndex = Array.IndexOf(new[] { "de", "en", "cs", "sl" }, string.IsNullOrEmpty(profile.Sprache) ? MainController.Instance.Settings.Sprache : profile.Sprache);
            checkBoxMappingActive.Checked = profile.MappingActive;
            // From here nothing is selected, so the editors keep showing their last values but
            // write into no mapping until one is picked.
            listBoxMappings.Items.Clear();
            foreach (ProfileMapping mapping in profile.ProfileMappings)
                listBoxMappings.Items.Add(mapping);
        }

        /// <summary>
        /// The cast throws InvalidCastException when Prefs is an IPreferences other than
        /// Preferences.
        /// </summary>
        private void buttonNeu_Click(object sender, EventArgs e)
        {
            ((Preferences)Prefs).ChangeProfile(new Profile());
        }

        private void buttonLaden_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog { Filter = "PPW (*.PPW) | *.ppw", InitialDirectory = Environment.CurrentDirectory })
            {
                if (open.ShowDialog(this) != DialogResult.OK)
                    return;
                // Errors from reading the file and from ChangeProfile both end in the message box;
                // when LoadBinaryProfile throws, ChangeProfile is never called.
                try
                {
                    ((Preferences)Prefs).ChangeProfile(PDF.Profile.LoadBinaryProfile(open.FileName));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void comboBoxSprache_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null item, as when LoadData finds no matching code, leaves Profile.Sprache
            // unchanged.
            if (comboBoxSprache.SelectedItem != null)
                Profile.Sprache = ((CultureInfoVO)comboBoxSprache.SelectedItem).Culture.Name;
        }

        private void checkBoxMappingActive_CheckedChanged(object sender, EventArgs e)
        {
            Profile.MappingActive = checkBoxMappingActive.Checked;
        }

        private void listBoxMappings_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProfileMapping mapping = listBoxMappings.SelectedItem as ProfileMapping;
            if (mapping == null)
                return;
            textBoxKeyword.Text = mapping.Keyword;
            fileSelectorMapping.FilePath = mapping.FilePath;
            // Type must cast to 0 or 1, the indices of the two items, or setting the index throws
            // ArgumentOutOfRangeException; an unchanged index raises no event, so the type handler
            // then leaves mapping.Text as it is.
            comboBoxMappingType.SelectedIndex = (int)mapping.Type;
        }

        // Each editor writes only its own field, so filling them from a newly selected mapping
        // writes that mapping's values back.
        private void textBoxKeyword_TextChanged(object sender, EventArgs e)
        {
            // With no selection, as after LoadData, the typed text reaches no mapping.
            int index = listBoxMappings.SelectedIndex;
            if (index < 0)
                return;
            ((ProfileMapping)listBoxMappings.Items[index]).Keyword = textBoxKeyword.Text;
            // Putting the item back redraws its text.
            listBoxMappings.Items[index] = listBoxMappings.Items[index];
        }

        private void fileSelectorMapping_TextChanged(object sender, EventArgs e)
        {
            ProfileMapping mapping = listBoxMappings.SelectedItem as ProfileMapping;
            if (mapping != null)
                mapping.FilePath = fileSelectorMapping.FilePath;
        }

        private void comboBoxMappingType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProfileMapping mapping = listBoxMappings.SelectedItem as ProfileMapping;
            if (mapping == null)
                return;
            // The cast relies on the combo's items following MappingType's order, so index 1 is
            // the second member; Text stores the same entry's display string with the type.
            mapping.Type = (ProfileMapping.MappingType)comboBoxMappingType.SelectedIndex;
            mapping.Text = comboBoxMappingType.SelectedItem.ToString();
        }

        private void buttonMappingNeu_Click(object sender, EventArgs e)
        {
            // Text is taken from item 0 to agree with the type combo's first entry; Type is not
            // assigned, so it keeps ProfileMapping's own initial value.
            ProfileMapping mapping = new ProfileMapping { Keyword = "", FilePath = "", Text = comboBoxMappingType.Items[0].ToString() };
            Profile.ProfileMappings.Add(mapping);
            // Items.Add returns the new item's index; selecting it loads the empty mapping into
            // the editors, whose handlers write the same values back.
            listBoxMappings.SelectedIndex = listBoxMappings.Items.Add(mapping);
        }

        private void buttonMappingLoeschen_Click(object sender, EventArgs e)
        {
            ProfileMapping mapping = listBoxMappings.SelectedItem as ProfileMapping;
            if (mapping == null)
                return;
            // The mapping leaves the profile and the list box together, by reference, keeping the
            // two lists alike; a mapping missing from either is skipped there without error.
            Profile.ProfileMappings.Remove(mapping);
            listBoxMappings.Items.Remove(mapping);
        }
    }
}
