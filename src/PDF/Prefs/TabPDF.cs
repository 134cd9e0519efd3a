/*
 * Edits the PDF background option: a checkbox turns it on or off, and a file selector picks the
 * background file. The values are kept in two fields, not read from the controls, and SaveData
 * writes those fields into the profile. Switching the option off disables the selector and clears
 * the path. The checkbox handler and the selector's file event route every user change through the
 * properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalriLio.Office.WordAddin.Core.events;
using log4net;

namespace RalriLio.Office.WordAddin.PDF.Prefs {
	/// <summary>
	/// Summary description for TabPDF.
	/// </summary>
	public class TabPDF : TabBase {
        private static readonly ILog logger = LogManager.GetLogger(typeof(TabPDF));

        #region member variables
        /// <summary>
        /// This field holds the value that SaveData stores; it changes only through the
        /// PdfBackgroundPath setter.
        /// </summary>
        private string _pdfBackgroundPath;
		private bool _hasPdfBackground;

		#endregion
		#region Designer variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// textBox1 is borderless and uses the menu bar colour, so it appears as static text.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox HasPdfBackgroundCheckbox;
		private System.Windows.Forms.Label label1;
		private RalriLio.Office.WordAddin.PDF.Prefs.FileSelector pdfBackgroundSelector;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		#endregion Designer variables
		public TabPDF() {
			InitializeComponent();
			Init();
		}
		public TabPDF(IPreferences prefs) : this() {
			SetPreferences(prefs);
		}

		protected void Init() {
		}


		#region properties
		/// <summary>
		/// The setter updates the selector and the field together, so both agree after every set.
		/// </summary>
		public string PdfBackgroundPath { 
			get { return _pdfBackgroundPath; }
			set { 
				pdfBackgroundSelector.FilePath = value;
				_pdfBackgroundPath = value; 
			}
		}

		/// <summary>
		/// Passing false also empties the path through the property; e.g. unchecking the box and
		/// then saving stores HasPdfBackground false and path "".
		/// </summary>
		public bool HasPdfBackground {
			get {
				return _hasPdfBackground; 
			} set { 
				if (value == true) {
					pdfBackgroundSelector.Enabled = true;
				}else{
					pdfBackgroundSelector.Enabled = false;
					PdfBackgroundPath = "";
				}
				this._hasPdfBackground = value;
			}
		}
		#endregion

		#region load & save

		/// <summary>
		/// Order matters. Setting the checkbox raises HasPdfBackgroundCheckbox_CheckedChanged, which
		/// sets HasPdfBackground again. The path is applied last, so a stored path survives even
		/// when the flag is false.
		/// </summary>
		public override void LoadData(IProfile profile) {
			base.LoadData(profile);
			try {
				this.HasPdfBackground = profile.HasPdfBackground;
				this.HasPdfBackgroundCheckbox.Checked = profile.HasPdfBackground;
				this.PdfBackgroundPath = profile.PdfBackgroundPath;
				this.pdfBackgroundSelector.FilePath = profile.PdfBackgroundPath;
			}
			catch(Exception e) {
				throw new Exception(MultiLang.ml.ml_string(135, "Fehler beim Laden des Tab PDF: ") + e.Message);
			}
		}

		/// <summary>
		/// It stores the fields, not the control states, so only changes routed through the
		/// properties are saved.
		/// </summary>
		public void SaveData(IProfile profile) {
			// persist to addin configuration
			profile.HasPdfBackground = this.HasPdfBackground; 
			profile.PdfBackgroundPath = this.PdfBackgroundPath; 
			

		} 	
		#endregion load & save
	
		/// <summary>
		/// Copies the user's chosen file into both the field and the selector through the property.
		/// </summary>
		private void pdfBackgroundSelector_FileSelectedEvent(object sender, FileSelectorEventArgs args) {
			this.PdfBackgroundPath = ((RalriLio.Office.WordAddin.PDF.Prefs.FileSelector)sender).FilePath;
		}

		private void HasPdfBackgroundCheckbox_CheckedChanged(object sender, System.EventArgs e) {
			// Only Checked counts as on; Indeterminate is treated like Unchecked, which clears the
			// path.
			if(((CheckBox)sender).CheckState == CheckState.Checked) {
				this.HasPdfBackground = true;
			}else{
				this.HasPdfBackground = false;
			}

		}
		#region Dispose & Init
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabPDF));
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pdfBackgroundSelector = new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector();
			this.HasPdfBackgroundCheckbox = new System.Windows.Forms.CheckBox();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.textBox1);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.pdfBackgroundSelector);
			this.groupBox3.Controls.Add(this.HasPdfBackgroundCheckbox);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Name = "textBox1";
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
			// pdfBackgroundSelector
			// 
			resources.ApplyResources(this.pdfBackgroundSelector, "pdfBackgroundSelector");
			this.pdfBackgroundSelector.FileAddExtension = false;
			this.pdfBackgroundSelector.FileDefaultExtension = null;
			this.pdfBackgroundSelector.FileFilter = null;
			this.pdfBackgroundSelector.FilePath = "";
			this.pdfBackgroundSelector.FileTitle = null;
			this.pdfBackgroundSelector.Mode = RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.OperationMode.FileMode;
			this.pdfBackgroundSelector.Name = "pdfBackgroundSelector";
			this.pdfBackgroundSelector.FileSelectedEvent += new RalriLio.Office.WordAddin.PDF.Prefs.FileSelector.FileSelectedHandler(this.pdfBackgroundSelector_FileSelectedEvent);
			// 
			// HasPdfBackgroundCheckbox
			// 
			resources.ApplyResources(this.HasPdfBackgroundCheckbox, "HasPdfBackgroundCheckbox");
			this.HasPdfBackgroundCheckbox.Name = "HasPdfBackgroundCheckbox";
			this.HasPdfBackgroundCheckbox.UseVisualStyleBackColor = true;
			this.HasPdfBackgroundCheckbox.CheckedChanged += new System.EventHandler(this.HasPdfBackgroundCheckbox_CheckedChanged);
			// 
			// TabPDF
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Name = "TabPDF";
			this.Tag = "PDF";
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
