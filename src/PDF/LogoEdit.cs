/*
 * Edits a Logo object in place. The constructor fills a name box, an image path selector, a
 * position list and four millimetre spinners from the logo, and every later edit writes straight
 * back into that same object, with no separate apply step. Only name edits raise Changed, which
 * lets a host such as a tab page follow the name; the other fields update the logo without notice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalriLio.Office.WordAddin.PDF.Prefs;

namespace RalriLio.Office.WordAddin.PDF
{
    /// <summary>
    /// Edits one logo in place.
    /// </summary>
    public class LogoEdit : UserControl
    {
        public delegate void ChangedHandler(object sender, EventArgs e);
        public event ChangedHandler Changed;

        public TextBox textBoxBezeichnung;
        private FileSelector fileSelectorBild;
        private ComboBox comboBoxAuftreten;
        private NumericUpDown numericLeft;
        private NumericUpDown numericTop;
        private NumericUpDown numericWidth;
        private NumericUpDown numericHeight;
        private readonly Logo logo;

        public LogoEdit(Logo logo)
        {
            this.logo = logo;
            this.textBoxBezeichnung = new TextBox();
            this.textBoxBezeichnung.Text = logo.Bezeichnung;
            this.textBoxBezeichnung.TextChanged += new EventHandler(this.textBoxBezeichnung_TextChanged);
            this.Controls.Add(this.textBoxBezeichnung);

            this.fileSelectorBild = new FileSelector { FilePath = logo.Path, FileFilter = "Bilder (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif" };
            this.comboBoxAuftreten = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            // Items follow Enum.GetValues order, which is sorted by value. Using
            // (int)logo.Auftreten as the index therefore picks the right item only while the
            // values run 0, 1, 2 and so on without gaps.
            foreach (SeitenPosition position in Enum.GetValues(typeof(SeitenPosition)))
                this.comboBoxAuftreten.Items.Add(new SeitenPositionVO(position.ToString(), position));
            this.comboBoxAuftreten.SelectedIndex = (int)logo.Auftreten;
            this.numericLeft = Millimetres(logo.Left);
            this.numericTop = Millimetres(logo.Top);
            this.numericWidth = Millimetres(logo.Width);
            this.numericHeight = Millimetres(logo.Height);

            Control[] fields = { this.textBoxBezeichnung, this.fileSelectorBild, this.comboBoxAuftreten, this.numericLeft, this.numericTop, this.numericWidth, this.numericHeight };
            string[] labels = { "Bezeichnung:", "Bild:", "Auftreten:", "Links (mm):", "Oben (mm):", "Breite (mm):", "Höhe (mm):" };
            for (int i = 0; i < fields.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], Location = new Point(8, 12 + i * 30), Size = new Size(100, 20) });
                // Row i has its label at y 12 + 30i and its field 3 pixels higher so that they
                // line up. For example, row 3 (Links) has its label at 102 and its spinner at 99;
                // only the first two fields are 300 wide.
                fields[i].SetBounds(112, 9 + i * 30, i < 2 ? 300 : 150, fields[i].Height);
                this.Controls.Add(fields[i]);
            }
            // Handlers are attached only after every field holds the logo's values, so filling the
            // fields above does not write back into the logo. The selector's inner box is watched,
            // so each keystroke in the path updates Logo.Path.
            this.fileSelectorBild.textBoxPath.TextChanged += new EventHandler(this.value_Changed);
            this.comboBoxAuftreten.SelectedIndexChanged += new EventHandler(this.value_Changed);
            for (int i = 3; i < fields.Length; i++)
                ((NumericUpDown)fields[i]).ValueChanged += new EventHandler(this.value_Changed);
            this.Size = new Size(420, 220);
        }

        private static NumericUpDown Millimetres(float value)
        {
            // Object initializers assign in the order written, so the range is widened to ±1000
            // before Value is set; with the default 0 to 100 range, a value such as -5 would
            // throw.
            return new NumericUpDown { DecimalPlaces = 1, Minimum = -1000, Maximum = 1000, Value = (decimal)value };
        }

        private void textBoxBezeichnung_TextChanged(object sender, EventArgs e)
        {
            this.logo.Bezeichnung = this.textBoxBezeichnung.Text;
            if (this.Changed != null)
                this.Changed(this, e);
        }

        private void value_Changed(object sender, EventArgs e)
        {
            // All fields are copied on any change, whichever control fired, and the decimal
            // spinner values are converted to float.
            this.logo.Path = this.fileSelectorBild.FilePath;
            this.logo.Auftreten = ((SeitenPositionVO)this.comboBoxAuftreten.SelectedItem).SeitenPosition;
            this.logo.Left = (float)this.numericLeft.Value;
            this.logo.Top = (float)this.numericTop.Value;
            this.logo.Width = (float)this.numericWidth.Value;
            this.logo.Height = (float)this.numericHeight.Value;
        }
    }
}
