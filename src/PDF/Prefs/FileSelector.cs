/*
 * Lets the user pick a path either by browsing or by typing, and turns either route into one
 * notification. The browse button opens the dialog that Mode calls for, and leaving the text box
 * after editing it also counts as a choice. Both routes end in RaiseSelected, which sends only the
 * event that belongs to the current mode, while setting FilePath from code changes the box without
 * raising anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalriLio.Office.WordAddin.Core.events;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
    /// <summary>
    /// A path text box with a browse button that opens a file dialog (FileMode) or a folder
    /// dialog (FolderMode) and raises FileSelectedEvent or FolderSelectedEvent with the choice.
    /// </summary>
    public class FileSelector : UserControl
    {
        public enum OperationMode { FileMode, FolderMode }

        public delegate void FileSelectedHandler(object sender, FileSelectorEventArgs args);
        public delegate void FolderSelectedHandler(object sender, FolderSelectorEventArgs args);

        public event FileSelectedHandler FileSelectedEvent;
        public event FolderSelectedHandler FolderSelectedEvent;

        public TextBox textBoxPath;
        private Button buttonBrowse;

        public FileSelector()
        {
            this.textBoxPath = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            // With CausesValidation off, clicking the button does not validate the text box, so a
            // half-typed path is not reported before the dialog opens.
            this.buttonBrowse = new Button { Text = "...", Anchor = AnchorStyles.Right | AnchorStyles.Top, CausesValidation = false };
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            this.textBoxPath.Validated += new EventHandler(this.textBoxPath_Validated);
            // The box is 264 wide and the button 32 wide at x 268, which fills the 300-pixel
            // control. The anchors keep the button on the right edge and stretch the box when the
            // control is resized.
            this.Size = new Size(300, 24);
            this.textBoxPath.SetBounds(0, 1, 264, 22);
            this.buttonBrowse.SetBounds(268, 0, 32, 24);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.buttonBrowse);
        }

        /// <summary>
        /// Defaults to FileMode, the enum's first value.
        /// </summary>
        public OperationMode Mode { get; set; }
        public string FileFilter { get; set; }
        public string FileTitle { get; set; }
        public string FileDefaultExtension { get; set; }
        public bool FileAddExtension { get; set; }

        /// <summary>The same text box as textBoxPath.</summary>
        public TextBox PathTextbox { get { return this.textBoxPath; } }

        public string FilePath
        {
            get { return this.textBoxPath.Text; }
            set { this.textBoxPath.Text = value; }
        }

        /// <summary>A path typed into the box counts as chosen once the box is left.</summary>
        private void textBoxPath_Validated(object sender, EventArgs e)
        {
            // Modified is set by the user's typing and cleared when the text is set from code, so
            // only a hand edit is reported. Clearing it here keeps a second exit from the box,
            // with no new typing, from raising the event again.
            if (!this.textBoxPath.Modified)
                return;
            this.textBoxPath.Modified = false;
            this.RaiseSelected();
        }

        /// <summary>Raises the mode's event with the path in the box.</summary>
        private void RaiseSelected()
        {
            if (this.Mode == OperationMode.FolderMode)
            {
                if (this.FolderSelectedEvent != null)
                    this.FolderSelectedEvent(this, new FolderSelectorEventArgs(this.FilePath));
            }
            else if (this.FileSelectedEvent != null)
                this.FileSelectedEvent(this, new FileSelectorEventArgs(this.FilePath));
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (this.Mode == OperationMode.FolderMode)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.SelectedPath = this.FilePath;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    this.FilePath = dialog.SelectedPath;
                    this.RaiseSelected();
                }
            }
            else
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    // The filter and title are applied only when given, so otherwise the dialog
                    // keeps its own defaults; the current path preselects the file.
                    if (!string.IsNullOrEmpty(this.FileFilter))
                        dialog.Filter = this.FileFilter;
                    if (!string.IsNullOrEmpty(this.FileTitle))
                        dialog.Title = this.FileTitle;
                    dialog.DefaultExt = this.FileDefaultExtension;
                    dialog.AddExtension = this.FileAddExtension;
                    dialog.FileName = this.FilePath;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    // Cancelling leaves the box unchanged and raises nothing. Assigning the chosen
                    // path clears Modified, so the later Validated does not report the same path a
                    // second time.
                    this.FilePath = dialog.FileName;
                    this.RaiseSelected();
                }
            }
        }
    }
}
