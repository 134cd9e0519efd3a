/*
 * Base for the add-in's small modal dialogs. A subclass constructor builds its own controls and
 * hands them to SetUpDialog, which fixes the window frame and adds OK and a translated cancel
 * button in one row at the given height. Each button carries a DialogResult, so clicking it closes
 * ShowDialog with that result, and AcceptButton and CancelButton map Enter and Esc onto them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin
{
    /// <summary>
    /// A fixed dialog in the middle of the screen with OK and Abbrechen below its controls.
    /// </summary>
    public class DialogForm : Form
    {
        protected void SetUpDialog(string text, Size clientSize, int buttonTop, params Control[] controls)
        {
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, buttonTop), Size = new Size(90, 26) };
            // The two 90-pixel buttons sit at x 12 and 110, which leaves an 8-pixel gap between
            // them.
            Button buttonCancel = new Button { Text = MultiLang.ml.ml_string(144, "Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(110, buttonTop), Size = new Size(90, 26) };
            this.Text = text;
            this.ClientSize = clientSize;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.Controls.AddRange(controls);
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
        }
    }
}
