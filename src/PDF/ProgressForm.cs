/*
 * Builds a fixed-size dialog with a message label above a progress bar, both public so the caller
 * sets text and progress directly. It opens centred on the screen, is not listed in the taskbar
 * and has no control box, so its frame offers no close button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Small window with a message and a progress bar, shown while the logos are placed.
    /// </summary>
    public class ProgressForm : Form
    {
        public ProgressBar progressBar1;
        public Label labelMessage;

        public ProgressForm()
        {
            this.labelMessage = new Label { Location = new Point(12, 12), Size = new Size(360, 20) };
            this.progressBar1 = new ProgressBar { Location = new Point(12, 38), Size = new Size(360, 20) };
            this.ClientSize = new Size(384, 72);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.progressBar1);
        }
    }
}
