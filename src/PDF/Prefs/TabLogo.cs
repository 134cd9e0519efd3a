/*
 * Shows one tab per logo in the profile, and each tab hosts that logo's LogoEdit editor. The New
 * button appends a logo to Profile.Logos and opens a tab for it. The Delete button asks for
 * confirmation, then removes the logo from the list and its tab from the control. LogoTabPage
 * keeps each tab linked to its logo and renames the tab whenever the editor reports a change. The
 * page Tag is chosen from the language setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin.PDF.Prefs {
	/// <summary>
	/// Summary description for TabLogo.
	/// </summary>
	public class TabLogo : TabBase {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox6;
		/// <summary>
		/// Pages here are LogoTabPage instances; buttonDelete_Click casts the selected page to that
		/// type.
		/// </summary>
		private TabControl tabControlLogos;
		private Button buttonDelete;
		private Button buttonNew;
		/// <summary>
		/// LanguageSelect runs after InitializeComponent because the designer code sets Tag to
		/// "Logotip"; this call replaces that value.
		/// </summary>
		public TabLogo() {
			InitializeComponent();
			LanguageSelect();
		}

		public TabLogo(IPreferences prefs) : this() {
			SetPreferences(prefs);
			LanguageSelect();
		}

		private void LanguageSelect() {
			// Only the exact setting "sl" gives "Logotip"; every other value, including null,
			// gives "Logo".
			if (MainController.Instance.Settings.Sprache == "sl") {
				this.Tag = "Logotip";
			}else{
				this.Tag = "Logo";
			}
			
		}

		/// <summary>
		/// Clears and disposes the pages first so a reload does not duplicate tabs. CreateLogoEdit
		/// must run before each page is built, because the page subscribes to and hosts logo.LogoEdit.
		/// </summary>
		public override void LoadData(IProfile profile) {
			base.LoadData(profile);
			try {
				// Counting down keeps the remaining indices valid if disposing a page also
				// detaches it from the tab control.
				for (int i = tabControlLogos.TabCount - 1; i >= 0; i--)
					tabControlLogos.TabPages[i].Dispose();
				tabControlLogos.TabPages.Clear();

				foreach (Logo l in Profile.Logos) {
					l.CreateLogoEdit();
					createTabPageFromLogo(l);
				}


				// With no logos, no tab is selected.
				if (tabControlLogos.TabCount > 0)
					tabControlLogos.SelectedIndex = 0;
			}
			catch (Exception e) {
				throw new Exception(MultiLang.ml.ml_string(131, "Fehler beim Laden des Tab Logo: ") + e.Message);
			}
		}

		/// <summary>
		/// The logo joins Profile.Logos before its tab is built, so it is kept even before the user
		/// edits it.
		/// </summary>
		private void buttonNew_Click(object sender, EventArgs e) {
			Logo l = new Logo();
			Profile.Logos.Add(l);
			createTabPageFromLogo(l);
		}

		/// <summary>
		/// The LogoEdit is the first control added, so Controls[0] on this page and in the
		/// selection handler refers to it.
		/// </summary>
		private void createTabPageFromLogo(Logo logo) {
			LogoTabPage tabPage = new LogoTabPage(logo);
			tabPage.Text = logo.Bezeichnung;
			tabPage.Controls.Add(logo.LogoEdit);
			tabControlLogos.TabPages.Add(tabPage);
			tabControlLogos.SelectedTab = tabPage;
			tabControlLogos.SelectedTab.Controls[0].Focus();
		}

		private void buttonDelete_Click(object sender, EventArgs e) {
			// SelectedTab is null when there are no pages, and the method then does nothing.
			LogoTabPage t = (LogoTabPage)tabControlLogos.SelectedTab;
			if (t == null)
				return;

			Logo l = t.Logo;
			try {


				if (MessageBox.Show(string.Format(MultiLang.ml.ml_string(132, "Wollen Sie das Logo \" {0} \" wirklich löschen?"), l.Bezeichnung),
					MultiLang.ml.ml_string(133, "Bestätigung"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes) {
					// The logo leaves the model before its page leaves the UI.
					Profile.Logos.Remove(l);
					// Mono's WinForms fails to remove the page while the validation that this button
					// postpones is pending, and leaves the page it selects next hidden: the focus runs
					// that validation first, Show() brings the page up.
					tabControlLogos.Focus();
					tabControlLogos.TabPages.Remove(t);
					t.Dispose();
					if (tabControlLogos.SelectedTab != null)
						tabControlLogos.SelectedTab.Show();
				}
			}
			catch (Exception f) {
				// Errors are shown rather than rethrown; if a step after Remove fails, the logo is
				// already gone from Profile.Logos.
				MessageBox.Show(MultiLang.ml.ml_string(134, "Fehler beim Löschen des Logos ") + l.Bezeichnung + "!\n" + f.Message);
			}
		}

		/// <summary>
		/// Moves focus into the editor of the newly selected page.
		/// </summary>
		private void tabControlLogos_SelectedIndexChanged(object sender, EventArgs e) {
			TabControl t = (TabControl)sender;
			if (t.SelectedTab != null) {
				t.SelectedTab.Controls[0].Focus();
			}


		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabLogo));
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.tabControlLogos = new System.Windows.Forms.TabControl();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Controls.Add(this.buttonNew);
			this.groupBox6.Controls.Add(this.buttonDelete);
			this.groupBox6.Controls.Add(this.tabControlLogos);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// buttonNew
			// 
			resources.ApplyResources(this.buttonNew, "buttonNew");
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.UseVisualStyleBackColor = true;
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.CausesValidation = false;
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// tabControlLogos
			// 
			resources.ApplyResources(this.tabControlLogos, "tabControlLogos");
			this.tabControlLogos.HotTrack = true;
			this.tabControlLogos.Name = "tabControlLogos";
			this.tabControlLogos.SelectedIndex = 0;
			this.tabControlLogos.SelectedIndexChanged += new System.EventHandler(this.tabControlLogos_SelectedIndexChanged);
			// 
			// TabLogo
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox6);
			this.Name = "TabLogo";
			this.Tag = "Logotip";
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}

	/// <summary>
	/// Links a tab page to its logo so Delete can find the logo. The constructor subscribes to
	/// logo.LogoEdit, so that editor must exist before the page is created.
	/// </summary>
	internal class LogoTabPage : TabPage {
		private Logo _Logo;
		public Logo Logo { get { return _Logo; } set { _Logo = value; } }
		public LogoTabPage(Logo logo) {
			this.Logo = logo;
			logo.LogoEdit.Changed += new LogoEdit.ChangedHandler(LogoEdit_Changed);
		}

		private void LogoEdit_Changed(object sender, EventArgs e) {
			// Keeps the tab title equal to the editor's name text box.
			this.Text = ((LogoEdit)sender).textBoxBezeichnung.Text;
		}
	}
}
