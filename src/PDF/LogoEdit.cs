using System;
using System.Windows.Forms;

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
        private readonly Logo logo;

        public LogoEdit(Logo logo)
        {
            this.logo = logo;
            this.textBoxBezeichnung = new TextBox();
            this.textBoxBezeichnung.Text = logo.Bezeichnung;
            this.textBoxBezeichnung.TextChanged += new EventHandler(this.textBoxBezeichnung_TextChanged);
            this.Controls.Add(this.textBoxBezeichnung);
        }

        private void textBoxBezeichnung_TextChanged(object sender, EventArgs e)
        {
            this.logo.Bezeichnung = this.textBoxBezeichnung.Text;
            if (this.Changed != null)
                this.Changed(this, e);
        }
    }
}
