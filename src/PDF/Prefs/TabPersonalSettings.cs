/*
 * Builds the personal preferences tab of the PDF settings, which covers three areas: the PDF
 * engine with its output, hot-folder and printer choices, a signature type with an own or Outlook
 * signature, and the sender name and e-mail. Init fills the combo boxes from the installed
 * engines, the installed printers and the Outlook signature folder, then copies the stored values
 * from MainController.Instance.Settings into the controls. It does this through the
 * IPersonalSettings properties, which read and write the controls directly. Selection handlers
 * keep dependent controls in step: the engine choice enables either the hot-folder selector or the
 * printer list, and the signature type decides whether the signature box shows editable own text,
 * a read-only Outlook RTF file or nothing. Validating handlers set errorProvider messages and
 * cancel the focus change on empty required fields, and the sender fields are visible only while
 * the e-mail tab's engine is Direkt.
 */
using System;
using System.Collections;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using RalriLio.Office.WordAddin.Core.events;
using log4net;
using RalriLio.Office.WordAddin.Properties;
using System.Collections.Generic;


namespace RalriLio.Office.WordAddin.PDF.Prefs {
    public class TabPersonalSettings : TabBase, IPersonalSettings {
        /// <summary>
        /// Stays null because InitializeComponent creates no container, so Dispose only passes on
        /// to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox2;
        public TextBox textBoxAbsenderEMail;
        public TextBox textBoxAbsenderName;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Filled by LoadOutlookSignaturesInComboBox with one name per signature plus a trailing
        /// blank entry that stands for no Outlook signature.
        /// </summary>
        public ComboBox comboBoxOutlookSignatures;
        private Label label7;
        /// <summary>
        /// Bound to three SignaturTypVO items, and the Signaturtyp setter relies on their
        /// positions: 0 Eigene, 1 Outlook, 2 Keine.
        /// </summary>
        public ComboBox comboBoxSignatureType;
        public RichTextBox textBoxSignature;
        private Label label3;
        private GroupBox groupBox1;
        private FileSelector fileSelectorAusgabepfad;
        private Label label5;
        private FileSelector fileSelectorHotFolder;
        private Label label6;
        private Label label8;
        /// <summary>
        /// Its first item is the blank string, which the engine handler selects to mean no printer.
        /// </summary>
        private ComboBox comboBoxSelectPrinter;
        /// <summary>
        /// Holds Constants.PDFEngine values themselves, so SelectedItem can be cast straight to the
        /// enum and matched against the value given to the PDFEngine setter.
        /// </summary>
        public ComboBox comboBoxPDFEngines;
        private Label label4;

        /// <summary>
        /// The designer layout and Tag come first, then Init fills and loads the controls, and
        /// LanguageSelect replaces the designer Tag with the caption for the configured language.
        /// </summary>
        public TabPersonalSettings() {
            this.InitializeComponent();
            this.Init();
            LanguageSelect();
        }

        /// <summary>
        /// Runs the whole parameterless setup first, then passes prefs to SetPreferences and sets
        /// the caption again.
        /// </summary>
        public TabPersonalSettings(IPreferences prefs)
            : this() {
            this.SetPreferences(prefs);
            LanguageSelect();
        }

        /// <summary>
        /// Tag holds the tab caption. Any language code not listed falls back to the German text;
        /// for example "fr" gives "Persönlich".
        /// </summary>
        private void LanguageSelect()
        {
            switch (MainController.Instance.Settings.Sprache)
            {
                case "de":
                    this.Tag = "Persönlich";
                    break;
                case "en":
                    this.Tag = "Personally";
                    break;
                case "cs":
                    this.Tag = "Osobně";
                    break;
                case "sl":
                    this.Tag = "Osebno";
                    break;
                default:
                    this.Tag = "Persönlich";
                    break;
            }
        }

        /// <summary>
        /// Initialisiert das UserControl
        /// </summary>
        public void Init()
        {
            try {
                // The designer puts both selectors in FileMode; switching to FolderMode here makes
                // them pick folders, whose paths arrive through FolderSelectedEvent.
                this.fileSelectorAusgabepfad.Mode = FileSelector.OperationMode.FolderMode;
                this.fileSelectorAusgabepfad.FolderSelectedEvent +=
                    new FileSelector.FolderSelectedHandler(fileSelectorAusgabepfad_FolderSelectedEvent);
                this.fileSelectorHotFolder.Mode = FileSelector.OperationMode.FolderMode;
                this.fileSelectorHotFolder.FolderSelectedEvent +=
                    new FileSelector.FolderSelectedHandler(fileSelectorHotFolder_FolderSelectedEvent);

                // The engine items must exist before PDFEngine is assigned further down, because
                // its setter can only select a value that is already in the list.
                List<Constants.PDFEngine> pdfEngineList = Utilities.getInstalledPDFEngines();
                for (int i = 0; i < pdfEngineList.Count; i++) {
                    this.comboBoxPDFEngines.Items.Add(pdfEngineList[i]);
                }

                ArrayList printerList = Utilities.getInstalledPrinters();
                // The blank first entry gives "no printer" a selectable item, which the engine
                // handler and CurrentSelectedPrinter rely on.
                comboBoxSelectPrinter.Items.Add("");
                for (int i = 0; i < printerList.Count; i++) {
                    this.comboBoxSelectPrinter.Items.Add(printerList[i]);                    
                }


                // The Outlook list is loaded before the signature types because binding the type
                // list can raise its SelectedIndexChanged, and the UpdateTextBox call that follows
                // reads the Outlook selection.
                this.LoadOutlookSignaturesInComboBox();
                this.LoadSignatureTypesInComboBox();

                this.EMail = MainController.Instance.Settings.AbsenderEmail;
                this.AbsenderName = MainController.Instance.Settings.AbsenderName;
                this.OwnSignature = MainController.Instance.Settings.EigeneSignatur;
                this.OutlookSignatur = MainController.Instance.Settings.OutlookSignatur;
                // Assigned after OwnSignature and OutlookSignatur, so a type change that runs
                // UpdateTextBox refills the signature box with the stored own signature, the
                // chosen Outlook RTF or nothing.
                this.Signaturtyp = (Constants.SignaturTyp)MainController.Instance.Settings.SignaturTyp;
                // The engine is set before the paths and the printer because its
                // SelectedIndexChanged handler clears the hot folder path and the printer choice.
                // Setting those afterwards keeps the stored values.
                this.PDFEngine = (Constants.PDFEngine)MainController.Instance.Settings.PDFEngine;
                this.OutputPath = MainController.Instance.Settings.PDFOutputPath;
                this.HotFolderPath = MainController.Instance.Settings.PDFHotfolderPath;
                

                this.comboBoxSelectPrinter.SelectedItem = MainController.Instance.Settings.CurrentSelectedPrinter;

            } catch (Exception ex) {
                // Only the message of the original exception is carried over; its type and stack
                // trace are not attached to the new one.
                throw new System.Exception(MultiLang.ml.ml_string(136, "Fehler beim Laden des Personal Tabs: ") + ex.Message);
            }
        }

        /// <summary>
        /// Copies the picked folder into HotFolderPath, which writes it to the selector's path text
        /// box.
        /// </summary>
        private void fileSelectorHotFolder_FolderSelectedEvent(object sender, FolderSelectorEventArgs args)
        {
            HotFolderPath = args.FolderSelectedPath;
        }

        private void fileSelectorAusgabepfad_FolderSelectedEvent(object sender, FolderSelectorEventArgs args)
        {
            OutputPath = args.FolderSelectedPath;
        }

        private void comboBoxPDFEngines_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the HotFolder and Printer engines unlock their own controls, and each clears and
            // disables the other's. Any other engine clears both the hot folder path and the
            // printer choice and disables them.
            if ((Constants.PDFEngine)((ComboBox)sender).SelectedItem == Constants.PDFEngine.HotFolder) {
                fileSelectorHotFolder.Enabled = true;
                comboBoxSelectPrinter.SelectedItem = "";
                comboBoxSelectPrinter.Enabled = false;
            } else if ((Constants.PDFEngine)((ComboBox)sender).SelectedItem == Constants.PDFEngine.Printer) {
                comboBoxSelectPrinter.Enabled = true;
                fileSelectorHotFolder.PathTextbox.Text = "";
                HotFolderPath = "";
                fileSelectorHotFolder.Enabled = false;
            } else {
                fileSelectorHotFolder.PathTextbox.Text = "";
                HotFolderPath = "";
                fileSelectorHotFolder.Enabled = false;
                comboBoxSelectPrinter.SelectedItem = "";
                comboBoxSelectPrinter.Enabled = false;
            }
        }

        /// <summary>
        /// Validiert Timeout-Eingabe in entsprechendes Format
        /// </summary>
        private void textBoxPDFTimeout_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextBox text = (TextBox)sender;

            try {
                short.Parse(text.Text);
                this.errorProvider.SetError(text, "");
            } catch (FormatException) {
                this.errorProvider.SetError(text, MultiLang.ml.ml_string(137, "Bitte geben Sie hier nur ganze Zahlen ein!"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Validiert Ausgabepfad auf Belegung
        /// </summary>
        private void fileSelectorAusgabepfad_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Whitespace-only text counts as empty, for example "   " trims to length 0.
            // Cancelling keeps the focus on the selector until a path is entered.
            if (((FileSelector)sender).textBoxPath.Text.Trim().Length == 0) {
                this.errorProvider.SetError((FileSelector)sender, MultiLang.ml.ml_string(138, "Bitte geben Sie einen Ausgabepfad für das PDF an!"));
                e.Cancel = true;
            } else {
                this.errorProvider.SetError((FileSelector)sender, "");
            }
        }

        /// <summary>
        /// Validiert Hotfolder-Pfad auf Belegung
        /// </summary>
        private void fileSelectorHotFolder_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            FileSelector text = (FileSelector)sender;
            // The check runs only while HotFolder is the selected engine; for other engines this
            // handler leaves the selector's error state untouched.
            if (this.PDFEngine == Constants.PDFEngine.HotFolder) {
                if (text.textBoxPath.Text.Trim().Length == 0) {
                    this.errorProvider.SetError((FileSelector)sender, MultiLang.ml.ml_string(139, "Bitte geben Sie einen Hotfolder-Pfad an!"));
                    e.Cancel = true;
                } else {
                    this.errorProvider.SetError((FileSelector)sender, "");
                }
            }
        }


        private void LoadSignatureTypesInComboBox() {
            // The Bezeichnung strings must match Constants.SignaturTyp member names exactly, since
            // every reader turns them back into the enum with Enum.Parse.
            List<SignaturTypVO> signaturtypen = new List<SignaturTypVO>();
            signaturtypen.Add(new SignaturTypVO("Eigene"));
            signaturtypen.Add(new SignaturTypVO("Outlook"));
            signaturtypen.Add(new SignaturTypVO("Keine"));

            this.comboBoxSignatureType.DataSource = signaturtypen;
        }

        /// <summary>
        /// Initialisierung der Signaturen
        /// </summary>
        private void LoadOutlookSignaturesInComboBox() {
            // Errors while reading the folder are shown in a message box and not rethrown, which
            // leaves the combo without a data source.
            try {
                var outlook = new StringBuilder();
                var availableSignatures = new List<string>();
                // The folder is the value of the environment variable named by
                // Constants.APPDATADIR followed by \Microsoft\Signatures\, the same path that
                // getSigDir builds.
                outlook.Append(System.Environment.GetEnvironmentVariable(Constants.APPDATADIR));
                outlook.Append("\\Microsoft\\Signatures\\");

                if (System.IO.Directory.Exists(outlook.ToString())) {
                    // Files are grouped by their name without extension, so Work.htm and Work.rtf
                    // together give the single entry "Work".
                    foreach (var fileName in System.IO.Directory.GetFiles(outlook.ToString())) {
                        var fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
                        if (!availableSignatures.Contains(fileNameWithoutExtension)) {
                            // Names containing an ampersand are left out of the list.
                            if (!fileNameWithoutExtension.Contains("&")) {
                                availableSignatures.Add(fileNameWithoutExtension);
                            }
                            
                        }
                    }
                }
                // The blank entry is added last, so a missing or empty signature folder still
                // yields a list with one selectable item.
                availableSignatures.Add("");
                this.comboBoxOutlookSignatures.DataSource = availableSignatures;
            } catch (System.Exception ex) {
                MessageBox.Show(MultiLang.ml.ml_string(140, "Fehler beim Einlesen der Outlook-Signaturen: ") +
                        ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region "Event-Handling der Outlook-Signaturen"
        private void comboBoxSignatureType_SelectedIndexChanged(object sender, EventArgs e) {
            switch ((Constants.SignaturTyp)Enum.Parse(typeof(Constants.SignaturTyp), (this.comboBoxSignatureType.SelectedItem as SignaturTypVO).Bezeichnung)) {
                case Constants.SignaturTyp.Eigene:
                    this.textBoxSignature.Enabled = true;
                    this.comboBoxOutlookSignatures.Enabled = true;
                    // The Outlook choice is reset to the blank entry and the combo is left
                    // disabled, so an own signature never carries a selected Outlook signature.
                    this.comboBoxOutlookSignatures.SelectedItem = "";
                    this.comboBoxOutlookSignatures.Enabled = false;
                    this.textBoxSignature.ReadOnly = false;
                    break;
                case Constants.SignaturTyp.Outlook:
                    this.textBoxSignature.Enabled = true;
                    this.comboBoxOutlookSignatures.Enabled = true;
                    // Restores the Outlook signature saved in the settings, not the one last
                    // picked in this tab.
                    this.comboBoxOutlookSignatures.SelectedItem = MainController.Instance.Settings.OutlookSignatur;
                    this.textBoxSignature.ReadOnly = true;
                    break;
                case Constants.SignaturTyp.Keine:
                    // Keine only disables the controls; the UpdateTextBox call below then empties
                    // the signature text.
                    this.textBoxSignature.Enabled = false;
                    this.comboBoxOutlookSignatures.Enabled = false;
                    break;
            }
            // Runs for every type, so the signature box follows the type that was just chosen.
            UpdateTextBox();
        }

        /// <summary>
        /// Picking another Outlook signature reloads its RTF into the signature box through
        /// UpdateTextBox.
        /// </summary>
        private void comboBoxOutlookSignatures_SelectedIndexChanged(object sender, EventArgs e) {
            this.UpdateTextBox();
        }

        private void UpdateTextBox() {
            // Unschöne Exception-Abfrage, da bei Laden anscheinend null nicht abgefragt werden kann
            if ((this.comboBoxOutlookSignatures.SelectedItem != null) && (this.comboBoxSignatureType.SelectedItem != null)) {
                // Clearing Rtf first drops any formatting left from a previous Outlook signature
                // before plain text or new RTF goes in.
                this.textBoxSignature.Rtf = "";

                switch ((Constants.SignaturTyp)Enum.Parse(typeof(Constants.SignaturTyp), (this.comboBoxSignatureType.SelectedItem as SignaturTypVO).Bezeichnung)) {
                    case Constants.SignaturTyp.Eigene:
                        // Reads the saved own signature from Settings.Default, so text typed into
                        // the box and not yet saved is replaced whenever the type or the Outlook
                        // selection changes.
                        this.textBoxSignature.Text = Settings.Default.EigeneSignatur;
                        break;
                    case Constants.SignaturTyp.Outlook:
                        // Only the .rtf variant is loaded. For example, "Work" reads
                        // %APPDATA%\Microsoft\Signatures\Work.rtf; a signature without one shows
                        // nothing.
                        string rtf = getSigDir() + this.comboBoxOutlookSignatures.SelectedItem + ".rtf";
                        // The blank entry is skipped here; otherwise the path would end in a file
                        // named only ".rtf".
                        if (((string)this.comboBoxOutlookSignatures.SelectedItem) != "" && File.Exists(rtf)) {
                            this.textBoxSignature.Rtf = File.ReadAllText(rtf);
                        }
                        break;
                    case Constants.SignaturTyp.Keine:
                        this.textBoxSignature.Text = "";
                        break;
                }
            }
            this.textBoxSignature.Refresh();
        }
        #endregion

        #region "Validation der Eigenschaften"

        private void textBoxAbsenderEMail_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // A sender address is required only for the Direkt engine. Cancelling keeps the focus in
            // the field.
            if (this.Prefs.TabE_Mail.EmailEngine == Constants.EmailEngine.Direkt
                && ((System.Windows.Forms.TextBox)sender).Text.Trim().Length == 0) {
                this.errorProvider.SetError((System.Windows.Forms.TextBox)sender, MultiLang.ml.ml_string(141, "Für das Direktversenden muss das Feld \"Absender-E-Mail\" ausgefüllt werden"));
                e.Cancel = true;
            } else {
                this.errorProvider.SetError((System.Windows.Forms.TextBox)sender, "");
                e.Cancel = false;
            }
        } 

        #endregion

        /// <summary>
        /// The result ends in a backslash so that UpdateTextBox can append the signature name and
        /// ".rtf" directly.
        /// </summary>
        private string getSigDir() {
            var outlook = new StringBuilder();
            outlook.Append(System.Environment.GetEnvironmentVariable(Constants.APPDATADIR));
            outlook.Append("\\Microsoft\\Signatures\\");
            return outlook.ToString();
        }

        #region "IPersonalSettings"

        /// <summary>
        /// Setzt und gibt den Absendernamen zurück
        /// </summary>
        public string AbsenderName {
            // Reads and writes the text box itself and keeps no separate copy, so the value is
            // always what the control currently shows.
            get { return this.textBoxAbsenderName.Text; }
            set { this.textBoxAbsenderName.Text = value; }
        }

        /// <summary>
        /// E-Mail-Adresse in das Textfeld schreiben
        /// </summary>
        public string EMail {
            get { return this.textBoxAbsenderEMail.Text; }
            // A null value is ignored and the current text is kept; the OutlookSignatur,
            // OwnSignature, HotFolderPath and OutputPath setters below follow the same rule.
            set { if (value != null) { this.textBoxAbsenderEMail.Text = value; } }
        }

        /// <summary>
        /// Setzt und gibt den Signaturtyp zurück
        /// </summary>
        public Constants.SignaturTyp Signaturtyp {
            // Needs a selected item; its Bezeichnung is parsed back into the enum.
            get { return (Constants.SignaturTyp)Enum.Parse(typeof(Constants.SignaturTyp), (this.comboBoxSignatureType.SelectedItem as SignaturTypVO).Bezeichnung); }
            set {
                // The index follows the item order from LoadSignatureTypesInComboBox, so Outlook
                // gives 1 and Keine gives 2. A value not listed falls back to 0, which is Eigene.
                // Changing the index runs the signature-type handler.
                int index = 0;

                if (value == Constants.SignaturTyp.Keine) { index = 2; }
                else if (value == Constants.SignaturTyp.Outlook) { index = 1; }
                else if (value == Constants.SignaturTyp.Eigene) { index = 0; }

                this.comboBoxSignatureType.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Setzt und gibt die gewählte Outlook-Signatur zurück
        /// </summary>
        public string OutlookSignatur {
            // Returns the blank string when the trailing blank entry is selected.
            get { return this.comboBoxOutlookSignatures.SelectedItem.ToString(); }
            set { if (value != null) { this.comboBoxOutlookSignatures.SelectedItem = value; } }
        }

        /// <summary>
        /// Setzte und gibt den gewählten Drucker zurück
        /// </summary>
        public string CurrentSelectedPrinter {
            // A saved printer that is no longer installed selects nothing, which counts as the
            // blank entry.
            get { return (this.comboBoxSelectPrinter.SelectedItem ?? "").ToString();  }
            set { this.comboBoxSelectPrinter.SelectedItem = value; }
        }

        /// <summary>
        /// Setzt und gibt die eigene Signatur zurück
        /// </summary>
        public string OwnSignature {
            // RichTextBox.Text gives plain text, so for an Outlook signature this returns the
            // RTF's text without its formatting.
            get { return this.textBoxSignature.Text; }
            set { if (value != null) { this.textBoxSignature.Text = value; } }
        }

        /// <summary>
        /// Setzt und gibt den Hotfolder-Pfad zurück
        /// </summary>
        public string HotFolderPath {
            get { return this.fileSelectorHotFolder.PathTextbox.Text; }
            set { if (value != null) { this.fileSelectorHotFolder.PathTextbox.Text = value; } }
        }

        /// <summary>
        /// Hole und speicher den Default-Ausgabepfad
        /// </summary>
        public string OutputPath {
            get { return this.fileSelectorAusgabepfad.PathTextbox.Text; }
            set { if (value != null) { this.fileSelectorAusgabepfad.PathTextbox.Text = value; } }
        }

        public Constants.PDFEngine PDFEngine
        {
            get
            {
                // A stored engine that is not installed selects nothing; it is then kept as it is.
                return (Constants.PDFEngine)(comboBoxPDFEngines.SelectedItem ?? MainController.Instance.Settings.PDFEngine);
            }
            set
            {
                // The boxed enum value matches the list item equal to it. A change of selection
                // runs the engine handler, which clears and disables the dependent controls.
                comboBoxPDFEngines.SelectedItem = value;
            }
        }

        /// <summary>
        /// Applies the same rule as TabPersonalSettings_Load, but can be called at any time to
        /// recompute the visibility.
        /// </summary>
        public void SMTPEnabled()
        {
            // The sender name and e-mail fields, with their labels, are shown only when the e-mail
            // tab uses the Direkt engine.
            if (this.Prefs.TabE_Mail.EmailEngine == Constants.EmailEngine.Direkt)
            {
                this.label1.Visible = true;
                this.label2.Visible = true;
                this.textBoxAbsenderEMail.Visible = true;
                this.textBoxAbsenderName.Visible = true;
            }
            else
            {
                this.label1.Visible = false;
                this.label2.Visible = false;
                this.textBoxAbsenderEMail.Visible = false;
                this.textBoxAbsenderName.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets the visibility of the sender fields when the tab first loads. Prefs must be set by
        /// then, because the e-mail tab's engine is read through it.
        /// </summary>
        private void TabPersonalSettings_Load(object sender, EventArgs e)
        {
            if (this.Prefs.TabE_Mail.EmailEngine == Constants.EmailEngine.Direkt)
            {
                this.label1.Visible = true;
                this.label2.Visible = true;
                this.textBoxAbsenderEMail.Visible = true;
                this.textBoxAbsenderName.Visible = true;
            }
            else
            {
                this.label1.Visible = false;
                this.label2.Visible = false;
                this.textBoxAbsenderEMail.Visible = false;
                this.textBoxAbsenderName.Visible = false;
            }
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            // Only the components container is disposed here; base.Dispose disposes the child
            // controls.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabPersonalSettings));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fileSelectorAusgabepfad = new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector();
            this.label5 = new System.Windows.Forms.Label();
            this.fileSelectorHotFolder = new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSelectPrinter = new System.Windows.Forms.ComboBox();
            this.comboBoxPDFEngines = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxSignature = new System.Windows.Forms.RichTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxSignatureType = new System.Windows.Forms.ComboBox();
            this.comboBoxOutlookSignatures = new System.Windows.Forms.ComboBox();
            this.textBoxAbsenderEMail = new System.Windows.Forms.TextBox();
            this.textBoxAbsenderName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.fileSelectorAusgabepfad);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.fileSelectorHotFolder);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.comboBoxSelectPrinter);
            this.groupBox1.Controls.Add(this.comboBoxPDFEngines);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // fileSelectorAusgabepfad
            // 
            resources.ApplyResources(this.fileSelectorAusgabepfad, "fileSelectorAusgabepfad");
            this.fileSelectorAusgabepfad.FileAddExtension = false;
            this.fileSelectorAusgabepfad.FileDefaultExtension = null;
            this.fileSelectorAusgabepfad.FileFilter = null;
            this.fileSelectorAusgabepfad.FilePath = "";
            this.fileSelectorAusgabepfad.FileTitle = null;
            this.fileSelectorAusgabepfad.Mode = RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.OperationMode.FileMode;
            this.fileSelectorAusgabepfad.Name = "fileSelectorAusgabepfad";
            this.fileSelectorAusgabepfad.FolderSelectedEvent += new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.FolderSelectedHandler(this.fileSelectorAusgabepfad_FolderSelectedEvent);
            this.fileSelectorAusgabepfad.Validating += new System.ComponentModel.CancelEventHandler(this.fileSelectorAusgabepfad_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // fileSelectorHotFolder
            // 
            resources.ApplyResources(this.fileSelectorHotFolder, "fileSelectorHotFolder");
            this.fileSelectorHotFolder.FileAddExtension = false;
            this.fileSelectorHotFolder.FileDefaultExtension = null;
            this.fileSelectorHotFolder.FileFilter = null;
            this.fileSelectorHotFolder.FilePath = "";
            this.fileSelectorHotFolder.FileTitle = null;
            this.fileSelectorHotFolder.Mode = RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.OperationMode.FileMode;
            this.fileSelectorHotFolder.Name = "fileSelectorHotFolder";
            this.fileSelectorHotFolder.FolderSelectedEvent += new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.FolderSelectedHandler(this.fileSelectorHotFolder_FolderSelectedEvent);
            this.fileSelectorHotFolder.Validating += new System.ComponentModel.CancelEventHandler(this.fileSelectorHotFolder_Validating);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboBoxSelectPrinter
            // 
            resources.ApplyResources(this.comboBoxSelectPrinter, "comboBoxSelectPrinter");
            this.comboBoxSelectPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectPrinter.FormattingEnabled = true;
            this.comboBoxSelectPrinter.Name = "comboBoxSelectPrinter";
            // 
            // comboBoxPDFEngines
            // 
            resources.ApplyResources(this.comboBoxPDFEngines, "comboBoxPDFEngines");
            this.comboBoxPDFEngines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPDFEngines.FormattingEnabled = true;
            this.comboBoxPDFEngines.Name = "comboBoxPDFEngines";
            this.comboBoxPDFEngines.SelectedIndexChanged += new System.EventHandler(this.comboBoxPDFEngines_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxSignature);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBoxSignatureType);
            this.groupBox2.Controls.Add(this.comboBoxOutlookSignatures);
            this.groupBox2.Controls.Add(this.textBoxAbsenderEMail);
            this.groupBox2.Controls.Add(this.textBoxAbsenderName);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxSignature
            // 
            this.textBoxSignature.AcceptsTab = true;
            resources.ApplyResources(this.textBoxSignature, "textBoxSignature");
            this.textBoxSignature.Name = "textBoxSignature";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // comboBoxSignatureType
            // 
            resources.ApplyResources(this.comboBoxSignatureType, "comboBoxSignatureType");
            this.comboBoxSignatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSignatureType.FormattingEnabled = true;
            this.comboBoxSignatureType.Name = "comboBoxSignatureType";
            this.comboBoxSignatureType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignatureType_SelectedIndexChanged);
            // 
            // comboBoxOutlookSignatures
            // 
            resources.ApplyResources(this.comboBoxOutlookSignatures, "comboBoxOutlookSignatures");
            this.comboBoxOutlookSignatures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutlookSignatures.FormattingEnabled = true;
            this.comboBoxOutlookSignatures.Name = "comboBoxOutlookSignatures";
            this.comboBoxOutlookSignatures.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutlookSignatures_SelectedIndexChanged);
            // 
            // textBoxAbsenderEMail
            // 
            resources.ApplyResources(this.textBoxAbsenderEMail, "textBoxAbsenderEMail");
            this.textBoxAbsenderEMail.Name = "textBoxAbsenderEMail";
            this.textBoxAbsenderEMail.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxAbsenderEMail_Validating);
            // 
            // textBoxAbsenderName
            // 
            resources.ApplyResources(this.textBoxAbsenderName, "textBoxAbsenderName");
            this.textBoxAbsenderName.Name = "textBoxAbsenderName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TabPersonalSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "TabPersonalSettings";
            this.Tag = "Osebno";
            this.Load += new System.EventHandler(this.TabPersonalSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
