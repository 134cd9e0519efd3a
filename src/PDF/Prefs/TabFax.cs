/*
 * Builds the fax settings page: one group sets how the fax recipient line is formed, the other
 * sets the fax subject line, each from a prefix text box, a suffix text box and checkboxes that
 * add placeholder tokens. The public properties read and write the controls directly, so the
 * controls hold the only copy of this state. LoadData copies profile values into the controls, and
 * SaveData copies them back into the profile it is given. Every text or check change rebuilds that
 * group's preview label, so values loaded into the controls also refresh the previews.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace RalriLio.Office.WordAddin.PDF.Prefs {
	/// <summary>
	/// Summary description for TabFax.
	/// </summary>
	public class TabFax : TabBase {
		#region member variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Subject group; it holds the subject checkboxes, text boxes, preview label and the
		/// caption labels label13 to label15, whose text comes from resources.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label labelFaxBetreffVorschau;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		/// <summary>
		/// Recipient group; it holds the recipient controls, their preview label and the caption
		/// labels label8 to label10.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label labelFaxEmpfaengerVorschau;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// These controls are public and also wrapped by the properties below, so outside code can
		/// change the same state by either route.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxFaxBetreffBetreff;
		public System.Windows.Forms.TextBox textBoxFaxBetreffSuffix;
		public System.Windows.Forms.CheckBox checkBoxFaxBetreffFaxnummer;
		public System.Windows.Forms.TextBox textBoxFaxBetreffPrefix;
		public System.Windows.Forms.TextBox textBoxFaxEmpfaengerSuffix;
		public System.Windows.Forms.CheckBox checkBoxFaxEmpfaengerFaxnummer;
		public System.Windows.Forms.TextBox textBoxFaxEmpfaengerPrefix;
		#endregion

		/// <summary>
		/// Builds the controls only, with no preferences attached; the designer needs this
		/// constructor.
		/// </summary>
		public TabFax() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Chains to this() so that every control exists before SetPreferences runs.
		/// </summary>
		public TabFax(IPreferences prefs) : this() {
			SetPreferences(prefs);
		}


		#region properties
		/// <summary>
		/// There are no backing fields: each getter reads the control itself and each setter
		/// changes it, which raises the control's change event when the value differs.
		/// </summary>
		public bool FaxBetreffBetreff { get { return checkBoxFaxBetreffBetreff.Checked; }
			set { checkBoxFaxBetreffBetreff.Checked = value; } }

		public bool FaxBetreffFaxnummer { get { return checkBoxFaxBetreffFaxnummer.Checked; }
			set { checkBoxFaxBetreffFaxnummer.Checked = value; } }

		public string FaxBetreffPrefix { get { return textBoxFaxBetreffPrefix.Text;}
			set { textBoxFaxBetreffPrefix.Text = value; } }

		public string FaxBetreffSuffix { get { return textBoxFaxBetreffSuffix.Text; }
			set { textBoxFaxBetreffSuffix.Text = value; } }

		public bool FaxEmpfaengerFaxnummer { get { return checkBoxFaxEmpfaengerFaxnummer.Checked; }
			set { checkBoxFaxEmpfaengerFaxnummer.Checked = value; } }

		public string FaxEmpfaengerPrefix { get { return textBoxFaxEmpfaengerPrefix.Text;}
			set { textBoxFaxEmpfaengerPrefix.Text = value; } }

		public string FaxEmpfaengerSuffix { get { return textBoxFaxEmpfaengerSuffix.Text; }
			set { textBoxFaxEmpfaengerSuffix.Text = value; } }
		#endregion

		#region load & save
		/// <summary>
		/// After base.LoadData it reads from Profile, not from the parameter. Any exception is
		/// rethrown as a plain Exception whose message is the localized string 130 followed by the
		/// original message.
		/// </summary>
		public override void LoadData(IProfile profile) {
			base.LoadData(profile);
			try {
				this.FaxBetreffBetreff          = Profile.FaxBetreffBetreff;
				this.FaxBetreffFaxnummer        = Profile.FaxBetreffFaxnummer;
				this.FaxBetreffPrefix           = Profile.FaxBetreffPrefix;
				this.FaxBetreffSuffix           = Profile.FaxBetreffSuffix;
				this.FaxEmpfaengerFaxnummer     = Profile.FaxEmpfaengerFaxnummer;
				this.FaxEmpfaengerPrefix        = Profile.FaxEmpfaengerPrefix;
				this.FaxEmpfaengerSuffix        = Profile.FaxEmpfaengerSuffix;
			}
			catch(Exception e) {
				throw new Exception(MultiLang.ml.ml_string(130, "Fehler beim Laden des Tab Fax: ") + e.Message);
			}
		}

		/// <summary>
		/// Writes to the profile passed in, not to Profile, and does no error wrapping, unlike
		/// LoadData.
		/// </summary>
		public void SaveData(IProfile profile) {
			// persist to addin configuration
			profile.FaxBetreffBetreff      = FaxBetreffBetreff;
			profile.FaxBetreffFaxnummer    = FaxBetreffFaxnummer;
			profile.FaxBetreffPrefix       = FaxBetreffPrefix;
			profile.FaxBetreffSuffix       = FaxBetreffSuffix;
			profile.FaxEmpfaengerFaxnummer = FaxEmpfaengerFaxnummer;
			profile.FaxEmpfaengerPrefix    = FaxEmpfaengerPrefix;
			profile.FaxEmpfaengerSuffix    = FaxEmpfaengerSuffix;
		} 	
		#endregion

		/// <summary>
		/// Concatenates prefix, an optional number token and suffix, then passes the result to
		/// Utilities.DoShortString with limit 40; e.g. prefix "Fax " with the box checked and
		/// suffix "" gives "Fax &lt;123456789&gt;".
		/// </summary>
		private void makeFaxEmpfaengerPreview() {
			string label = "";
			label += textBoxFaxEmpfaengerPrefix.Text;
			if(checkBoxFaxEmpfaengerFaxnummer.Checked) label += "<123456789>";
			label += textBoxFaxEmpfaengerSuffix.Text;
			labelFaxEmpfaengerVorschau.Text = Utilities.DoShortString(label, 40);
			
		}

		/// <summary>
		/// Token order is prefix, number, subject, suffix; e.g. both boxes checked with empty
		/// prefix and suffix gives "&lt;123456789&gt;&lt;E-Mail Betreff&gt;".
		/// </summary>
		private void makeFaxBetreffPreview() {
			string label = "";
			label += textBoxFaxBetreffPrefix.Text;
			if(checkBoxFaxBetreffFaxnummer.Checked) label += "<123456789>";
			if(checkBoxFaxBetreffBetreff.Checked) label += "<E-Mail Betreff>";
			label += textBoxFaxBetreffSuffix.Text;
			labelFaxBetreffVorschau.Text = Utilities.DoShortString(label, 40);
			
		}

		/// <summary>
		/// Each of the three recipient handlers rebuilds the whole preview instead of updating it
		/// piece by piece.
		/// </summary>
		private void textBoxFaxEmpfaengerPrefix_TextChanged(object sender, System.EventArgs e) {
			makeFaxEmpfaengerPreview();
		}

		private void checkBoxFaxEmpfaengerFaxnummer_CheckedChanged(object sender, System.EventArgs e) {
			makeFaxEmpfaengerPreview();
		}

		private void textBoxFaxEmpfaengerSuffix_TextChanged(object sender, System.EventArgs e) {
			makeFaxEmpfaengerPreview();
		}

		/// <summary>
		/// The four subject handlers likewise each rebuild the whole subject preview.
		/// </summary>
		private void textBoxFaxBetreffPrefix_TextChanged(object sender, System.EventArgs e) {
			makeFaxBetreffPreview();
		}

		private void checkBoxFaxBetreffFaxnummer_CheckedChanged(object sender, System.EventArgs e) {
			makeFaxBetreffPreview();
		}

		private void checkBoxFaxBetreffBetreff_CheckedChanged(object sender, System.EventArgs e) {
			makeFaxBetreffPreview();
		}

		private void textBoxFaxBetreffSuffix_TextChanged(object sender, System.EventArgs e) {
			makeFaxBetreffPreview();
		}

		#region dispose & init

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only a disposing call releases the components container; the base class is always
			// called.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabFax));
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.checkBoxFaxBetreffBetreff = new System.Windows.Forms.CheckBox();
			this.labelFaxBetreffVorschau = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.textBoxFaxBetreffSuffix = new System.Windows.Forms.TextBox();
			this.checkBoxFaxBetreffFaxnummer = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.textBoxFaxBetreffPrefix = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.labelFaxEmpfaengerVorschau = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxFaxEmpfaengerSuffix = new System.Windows.Forms.TextBox();
			this.checkBoxFaxEmpfaengerFaxnummer = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxFaxEmpfaengerPrefix = new System.Windows.Forms.TextBox();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox7
			// 
			resources.ApplyResources(this.groupBox7, "groupBox7");
			this.groupBox7.Controls.Add(this.checkBoxFaxBetreffBetreff);
			this.groupBox7.Controls.Add(this.labelFaxBetreffVorschau);
			this.groupBox7.Controls.Add(this.label13);
			this.groupBox7.Controls.Add(this.label14);
			this.groupBox7.Controls.Add(this.textBoxFaxBetreffSuffix);
			this.groupBox7.Controls.Add(this.checkBoxFaxBetreffFaxnummer);
			this.groupBox7.Controls.Add(this.label15);
			this.groupBox7.Controls.Add(this.textBoxFaxBetreffPrefix);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.TabStop = false;
			// 
			// checkBoxFaxBetreffBetreff
			// 
			resources.ApplyResources(this.checkBoxFaxBetreffBetreff, "checkBoxFaxBetreffBetreff");
			this.checkBoxFaxBetreffBetreff.Name = "checkBoxFaxBetreffBetreff";
			this.checkBoxFaxBetreffBetreff.UseVisualStyleBackColor = true;
			this.checkBoxFaxBetreffBetreff.CheckedChanged += new System.EventHandler(this.checkBoxFaxBetreffBetreff_CheckedChanged);
			// 
			// labelFaxBetreffVorschau
			// 
			resources.ApplyResources(this.labelFaxBetreffVorschau, "labelFaxBetreffVorschau");
			this.labelFaxBetreffVorschau.Name = "labelFaxBetreffVorschau";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// textBoxFaxBetreffSuffix
			// 
			resources.ApplyResources(this.textBoxFaxBetreffSuffix, "textBoxFaxBetreffSuffix");
			this.textBoxFaxBetreffSuffix.Name = "textBoxFaxBetreffSuffix";
			this.textBoxFaxBetreffSuffix.TextChanged += new System.EventHandler(this.textBoxFaxBetreffSuffix_TextChanged);
			// 
			// checkBoxFaxBetreffFaxnummer
			// 
			resources.ApplyResources(this.checkBoxFaxBetreffFaxnummer, "checkBoxFaxBetreffFaxnummer");
			this.checkBoxFaxBetreffFaxnummer.Name = "checkBoxFaxBetreffFaxnummer";
			this.checkBoxFaxBetreffFaxnummer.UseVisualStyleBackColor = true;
			this.checkBoxFaxBetreffFaxnummer.CheckedChanged += new System.EventHandler(this.checkBoxFaxBetreffFaxnummer_CheckedChanged);
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// textBoxFaxBetreffPrefix
			// 
			resources.ApplyResources(this.textBoxFaxBetreffPrefix, "textBoxFaxBetreffPrefix");
			this.textBoxFaxBetreffPrefix.Name = "textBoxFaxBetreffPrefix";
			this.textBoxFaxBetreffPrefix.TextChanged += new System.EventHandler(this.textBoxFaxBetreffPrefix_TextChanged);
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Controls.Add(this.labelFaxEmpfaengerVorschau);
			this.groupBox6.Controls.Add(this.label10);
			this.groupBox6.Controls.Add(this.label9);
			this.groupBox6.Controls.Add(this.textBoxFaxEmpfaengerSuffix);
			this.groupBox6.Controls.Add(this.checkBoxFaxEmpfaengerFaxnummer);
			this.groupBox6.Controls.Add(this.label8);
			this.groupBox6.Controls.Add(this.textBoxFaxEmpfaengerPrefix);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// labelFaxEmpfaengerVorschau
			// 
			resources.ApplyResources(this.labelFaxEmpfaengerVorschau, "labelFaxEmpfaengerVorschau");
			this.labelFaxEmpfaengerVorschau.Name = "labelFaxEmpfaengerVorschau";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// textBoxFaxEmpfaengerSuffix
			// 
			resources.ApplyResources(this.textBoxFaxEmpfaengerSuffix, "textBoxFaxEmpfaengerSuffix");
			this.textBoxFaxEmpfaengerSuffix.Name = "textBoxFaxEmpfaengerSuffix";
			this.textBoxFaxEmpfaengerSuffix.TextChanged += new System.EventHandler(this.textBoxFaxEmpfaengerSuffix_TextChanged);
			// 
			// checkBoxFaxEmpfaengerFaxnummer
			// 
			resources.ApplyResources(this.checkBoxFaxEmpfaengerFaxnummer, "checkBoxFaxEmpfaengerFaxnummer");
			this.checkBoxFaxEmpfaengerFaxnummer.Name = "checkBoxFaxEmpfaengerFaxnummer";
			this.checkBoxFaxEmpfaengerFaxnummer.UseVisualStyleBackColor = true;
			this.checkBoxFaxEmpfaengerFaxnummer.CheckedChanged += new System.EventHandler(this.checkBoxFaxEmpfaengerFaxnummer_CheckedChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// textBoxFaxEmpfaengerPrefix
			// 
			resources.ApplyResources(this.textBoxFaxEmpfaengerPrefix, "textBoxFaxEmpfaengerPrefix");
			this.textBoxFaxEmpfaengerPrefix.Name = "textBoxFaxEmpfaengerPrefix";
			this.textBoxFaxEmpfaengerPrefix.TextChanged += new System.EventHandler(this.textBoxFaxEmpfaengerPrefix_TextChanged);
			// 
			// TabFax
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox6);
			this.Name = "TabFax";
			this.Tag = "Fax";
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

	}
}
