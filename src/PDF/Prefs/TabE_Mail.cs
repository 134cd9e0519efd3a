/*
 * Shows and edits the e-mail options of a profile: intro and closing text of the standard mail, a
 * comma after the salutation, a blank line at the start, the sending engine and the mail font.
 * Each public property reads or writes one control, so the controls hold the state. LoadData fills
 * the engine list from the EmailEngine enum and then copies the profile's values in. The server
 * address dialog for the Direkt engine is attached to the list only on a mouse press and detaches
 * itself after one selection, so selections made by code do not open it. Every selection change
 * also asks the personal settings tab, when present, to update its SMTP state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Constants = RalriLio.Office.WordAddin.Constants;

using RalriLio.Office.WordAddin;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
	/// <summary>
	/// E-Mail Einstellungen, wie Wann, Welche E-Mailserver etc.
	/// </summary>
	public class TabE_Mail : TabBase
	{
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.CheckBox checkBoxMailLeerzeilenEinfuegen;
		public System.Windows.Forms.CheckBox checkBoxMailAnredeKomma;
		public System.Windows.Forms.TextBox textBoxMailSchlusstext;
		public System.Windows.Forms.TextBox textBoxMailEinleitungstext;
		public System.Windows.Forms.ComboBox comboBoxEmailEngine;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Label lblFontName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblFontSize;
		private System.Windows.Forms.Label label3;
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One logger shared by all instances of this tab.
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(TabE_Mail));

		public TabE_Mail()
		{
			InitializeComponent();
		}
		public TabE_Mail(IPreferences prefs) : this()
		{
			SetPreferences(prefs);
		}

		/// <summary>
		/// Komma nach der Anrede einfügen ?
		/// </summary>
		public bool MailKommaNachAnrede
		{
			get
			{
				return checkBoxMailAnredeKomma.Checked;
			}
			set
			{
				checkBoxMailAnredeKomma.Checked = value;
			}
		}
		/// <summary>
		/// Neue Zeile am Anfang der Mail einfügen ?
		/// </summary>
		public bool MailLeerzeileAmAnfangDesMailtextes
		{
			get
			{
				return checkBoxMailLeerzeilenEinfuegen.Checked;
			}
			set
			{
				checkBoxMailLeerzeilenEinfuegen.Checked = value;
			}
		}
		/// <summary>
		/// Erster Teil der Standard-Mail
		/// </summary>
		public string MailEinleitungstext
		{
			get
			{
				return textBoxMailEinleitungstext.Text;
			}
			set
			{
				textBoxMailEinleitungstext.Text = value;
			}
		}
		/// <summary>
		/// Letzer Teil der Standard-Mail
		/// </summary>
		public string MailSchlusstext
		{
			get
			{
				return textBoxMailSchlusstext.Text;
			}
			set
			{
				textBoxMailSchlusstext.Text = value;
			}
		}
		/// <summary>
		/// EmailEngine-Konstante (Office, SMTP+PHP, Outlook)
		/// </summary>
		public WordAddin.Constants.EmailEngine EmailEngine
		{
			get
			{
				// SelectedItem holds a boxed EmailEngine value because the list is bound to
				// Enum.GetValues in LoadData.
				return (WordAddin.Constants.EmailEngine)comboBoxEmailEngine.SelectedItem;
			}
			set
			{
				comboBoxEmailEngine.SelectedItem = value;
			}
		}
		/// <summary>
		/// Email-Font-Name 
		/// </summary>
		public string EmailFontName
		{
			get
			{
				// Name and size are kept only as label text, filled either from the profile or by
				// btnFont_Click.
				return lblFontName.Text;
			}
			set
			{
				lblFontName.Text = value;
			}
		}
		/// <summary>
		/// Email-Font-Size
		/// </summary>
		public string EmailFontSize
		{
			get
			{
				return lblFontSize.Text;
			}
			set
			{
				lblFontSize.Text = value;
			}
		}
	
		/// <summary>
		/// Daten laden
		/// </summary>
		/// <param name="profile"></param>
		public override void LoadData(IProfile profile)
		{
			base.LoadData (profile);
			try
			{
				// The list must be bound before SelectedItem is assigned, since only values
				// already in the list can be selected; binding can raise SelectedIndexChanged,
				// which runs comboBoxEmailEngine_SelectedIndexChanged_1.
				this.comboBoxEmailEngine.DataSource = Enum.GetValues(typeof(WordAddin.Constants.EmailEngine));
				this.MailEinleitungstext = this.Profile.MailEinleitungstext;
				this.MailKommaNachAnrede  = this.Profile.MailKommaNachAnrede;
				this.MailLeerzeileAmAnfangDesMailtextes = this.Profile.MailLeerzeileAmAnfangDesMailtextes;
				this.MailSchlusstext = this.Profile.MailSchlusstext;
				// The server dialog handler is not attached at this point, so this selection by
				// code opens no dialog.
				this.comboBoxEmailEngine.SelectedItem = this.Profile.EmailEngine;
				this.lblFontName.Text = this.Profile.EmailFontName;
				this.lblFontSize.Text = this.Profile.EmailFontSize;
			}
			catch(Exception e)
			{
				// The full exception goes to the log, while the caller gets only the localized
				// prefix and the original message.
				logger.Error("Die Daten konnten nicht aus dem Profil geladen werden [LoadData]",e);
				throw new Exception(MultiLang.ml.ml_string(129,"Fehler beim Laden des Tab E-Mail: ")+e.Message);
			}
		}

		/// <summary>
		/// EmailEngine auswählen
		/// Wenn SMTP+PHP ausgewählt wird, speichere EmailServer-Adresse
		/// Die IF-Abfrage, muss sein, weil sonst, wenn man Outlook und Office
		/// EmailEngines beim Profil auswählt ein SMTP+PHP Profil erstellt wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxEmailEngine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs only after comboBoxEmailEngine_MouseDown has attached it, so only a selection
			// made with the mouse reaches this check.
			if((Constants.EmailEngine)((System.Windows.Forms.ComboBox)sender).SelectedItem == Constants.EmailEngine.Direkt)
			{
				EMailServerAddressForm emailServerAddress = new EMailServerAddressForm();
				// An address already in the profile is shown as the starting value.
				if(!string.IsNullOrEmpty(this.Profile.CustomMailServer))
				{
					emailServerAddress.ServerAddress = this.Profile.CustomMailServer;
				}
				// Cancelling the dialog leaves CustomMailServer unchanged.
				if(emailServerAddress.ShowDialog() == DialogResult.OK)
				{
					this.Profile.CustomMailServer = emailServerAddress.ServerAddress;
				}
				emailServerAddress.Dispose();
			}
			// Detaching after each run means the next selection needs a new mouse press to show
			// the dialog again.
			this.comboBoxEmailEngine.SelectedIndexChanged -= new System.EventHandler(this.comboBoxEmailEngine_SelectedIndexChanged);
		}

		private void comboBoxEmailEngine_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Removing first keeps the handler attached at most once, however often the list is
			// clicked.
			this.comboBoxEmailEngine.SelectedIndexChanged -= new System.EventHandler(this.comboBoxEmailEngine_SelectedIndexChanged);
			this.comboBoxEmailEngine.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmailEngine_SelectedIndexChanged);
			logger.Debug("EventHandler added");
		}

		private void comboBoxEmailEngine_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		private void comboBoxEmailEngine_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			// This handler stays attached for every selection, by mouse or by code, and does
			// nothing when the personal settings tab is absent.
			if(this.Prefs.TabPersonalSettings != null)
			{
				this.Prefs.TabPersonalSettings.SMTPEnabled();
			}
		}

		private void btnFont_Click(object sender, System.EventArgs e)
		{
			// Cancelling leaves the current font name and size untouched.
			if(this.fontDialog1.ShowDialog() != DialogResult.OK)
				return;
			this.lblFontName.Text = this.fontDialog1.Font.Name;
			double fontSize = 0;
			// The float size goes through text into a double and is rounded to whole points;
			// Math.Round rounds halves to the even number, so 10.5 shows as 10 and 11.5 as 12.
			double.TryParse(this.fontDialog1.Font.Size.ToString(),out fontSize);
			fontSize = Math.Round(fontSize,0);
			this.lblFontSize.Text = fontSize.ToString();
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-built layout; captions and positions come from the resource file. Of the two
		/// SelectedIndexChanged handlers, comboBoxEmailEngine_SelectedIndexChanged_1 is attached
		/// here for good, while the server dialog handler is attached only through MouseDown.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabE_Mail));
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnFont = new System.Windows.Forms.Button();
			this.lblFontName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxEmailEngine = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxMailLeerzeilenEinfuegen = new System.Windows.Forms.CheckBox();
			this.checkBoxMailAnredeKomma = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lblFontSize = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.textBoxMailSchlusstext = new System.Windows.Forms.TextBox();
			this.textBoxMailEinleitungstext = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Controls.Add(this.btnFont);
			this.groupBox5.Controls.Add(this.lblFontName);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.comboBoxEmailEngine);
			this.groupBox5.Controls.Add(this.label7);
			this.groupBox5.Controls.Add(this.checkBoxMailLeerzeilenEinfuegen);
			this.groupBox5.Controls.Add(this.checkBoxMailAnredeKomma);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.lblFontSize);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnFont
			// 
			resources.ApplyResources(this.btnFont, "btnFont");
			this.btnFont.Name = "btnFont";
			this.btnFont.UseVisualStyleBackColor = true;
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// lblFontName
			// 
			resources.ApplyResources(this.lblFontName, "lblFontName");
			this.lblFontName.Name = "lblFontName";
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
			// comboBoxEmailEngine
			// 
			this.comboBoxEmailEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEmailEngine.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxEmailEngine, "comboBoxEmailEngine");
			this.comboBoxEmailEngine.Name = "comboBoxEmailEngine";
			this.comboBoxEmailEngine.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmailEngine_SelectedIndexChanged_1);
			this.comboBoxEmailEngine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxEmailEngine_MouseDown);
			this.comboBoxEmailEngine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.comboBoxEmailEngine_MouseUp);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// checkBoxMailLeerzeilenEinfuegen
			// 
			resources.ApplyResources(this.checkBoxMailLeerzeilenEinfuegen, "checkBoxMailLeerzeilenEinfuegen");
			this.checkBoxMailLeerzeilenEinfuegen.Name = "checkBoxMailLeerzeilenEinfuegen";
			this.checkBoxMailLeerzeilenEinfuegen.UseVisualStyleBackColor = true;
			// 
			// checkBoxMailAnredeKomma
			// 
			resources.ApplyResources(this.checkBoxMailAnredeKomma, "checkBoxMailAnredeKomma");
			this.checkBoxMailAnredeKomma.Name = "checkBoxMailAnredeKomma";
			this.checkBoxMailAnredeKomma.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// lblFontSize
			// 
			resources.ApplyResources(this.lblFontSize, "lblFontSize");
			this.lblFontSize.Name = "lblFontSize";
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Controls.Add(this.textBoxMailSchlusstext);
			this.groupBox4.Controls.Add(this.textBoxMailEinleitungstext);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// textBoxMailSchlusstext
			// 
			this.textBoxMailSchlusstext.AcceptsReturn = true;
			this.textBoxMailSchlusstext.AcceptsTab = true;
			resources.ApplyResources(this.textBoxMailSchlusstext, "textBoxMailSchlusstext");
			this.textBoxMailSchlusstext.Name = "textBoxMailSchlusstext";
			// 
			// textBoxMailEinleitungstext
			// 
			this.textBoxMailEinleitungstext.AcceptsReturn = true;
			this.textBoxMailEinleitungstext.AcceptsTab = true;
			resources.ApplyResources(this.textBoxMailEinleitungstext, "textBoxMailEinleitungstext");
			this.textBoxMailEinleitungstext.Name = "textBoxMailEinleitungstext";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// TabE_Mail
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Name = "TabE_Mail";
			this.Tag = "E-Mail";
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
