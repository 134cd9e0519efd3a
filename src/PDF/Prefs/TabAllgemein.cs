/*
 * Shows and edits the general profile options of the PDF preferences dialog: closing the document
 * after printing, deleting logos after sending, and an optional password that must be entered to
 * change the profile. Each public property reads or writes one control directly, so the controls
 * themselves hold the state. LoadData copies a profile's values into the controls, the password
 * check box writes its state straight into Profile, and Password hashes only text the user has
 * typed. The tab caption is kept in Tag and chosen from the configured language.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RalriLio.Office.WordAddin;

namespace RalriLio.Office.WordAddin.PDF.Prefs
{
	/// <summary>
	/// Allgemeine Einstellungen, wie Autoclose und Logos löschen nach Versand.
	/// </summary>
	public class TabAllgemein : TabBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.CheckBox checkBoxAutoClose;
		public System.Windows.Forms.CheckBox checkBoxLogoDelete;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent sets Tag to a fixed caption, so LanguageSelect has to run afterwards
		/// to replace it with the localized one.
		/// </summary>
		public TabAllgemein()
		{
			InitializeComponent();
			//Tabnamen automatisch wählen
			LanguageSelect();
		}
		/// <summary>
		/// Builds the controls through the parameterless constructor, which already picks a
		/// caption, then hands over the preferences and picks the caption again.
		/// </summary>
		public TabAllgemein(IPreferences prefs) : this()
		{
			SetPreferences(prefs);
			//Tabnamen automatisch wählen
			LanguageSelect();
		}
		/// <summary>
		/// Multilanguage Tabnamen
		/// </summary>
		private void LanguageSelect()
		{
			// Tag carries the tab caption; any language code not listed, such as "fr", gets the
			// German caption.
			switch(MainController.Instance.Settings.Sprache)
			{
				case "de":
					Tag = "Allgemein";
					break;
				case "en":
					Tag = "General";
					break;
				case "cs":
					Tag = "Všeobecné informace";
					break;
				case "sl":
					Tag = "Splošno";
					break;
				default:
					Tag = "Allgemein";
					break;
			}
		}
		/// <summary>
		/// Dokument nach Druck schliessen
		/// </summary>
		public bool AllgemeinDocumentAutoClose
		{
			get
			{
				return checkBoxAutoClose.Checked;
			}
			set
			{
				checkBoxAutoClose.Checked = value;
			}
		}
		/// <summary>
		/// Logos nach Versand löschen
		/// </summary>
		public bool DeleteLogosAfterPrint
		{
			get
			{
				return checkBoxLogoDelete.Checked;
			}
			set
			{
				checkBoxLogoDelete.Checked = value;
			}
		}

		/// <summary>
		/// Allgemeine Daten laden
		/// </summary>
		/// <param name="profile"></param>
		public override void LoadData(IProfile profile)
		{
			base.LoadData (profile);
			try
			{
      AllgemeinDocumentAutoClose = profile.AllgemeinDocumentAutoClose;
      // Assigning PasswordYesNo can raise checkBoxPasswort_CheckedChanged, which writes the flag
      // into Profile and may clear the password box; Password is assigned after that, so the
      // handler does not wipe the loaded value.
      PasswordYesNo = profile.NeedsPassword;
      DeleteLogosAfterPrint = profile.DeleteLogosAfterPrint;
      Password = profile.Password;
      // Without a password requirement the box is emptied and locked, while _SecurePassword keeps
      // the value from the profile.
      if(!PasswordYesNo)
      {
        textBoxPassword.Text = "";
        textBoxPassword.Enabled = false;
      }
			}
			catch(Exception e)
			{
				// Any failure is rethrown as a new exception whose text is the localized prefix
				// followed by the original message.
				throw new Exception (MultiLang.ml.ml_string(125,"Fehler beim Laden des Tab Allgemein: ")+e.Message);
			}
		}

		#region Fehlerkontrolle
		/// <summary>
		/// Wenn die Email-Adresse nicht leer ist
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxAbsenderEMail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Whitespace-only input counts as empty; setting Cancel keeps the focus in the box
			// until a sender address is entered.
			if(((TextBox)sender).Text.Trim().Length == 0)
			{
				this.errorProvider.SetError((TextBox)sender, MultiLang.ml.ml_string(126, "Bitte füllen Sie die Absender E-Mailadresse aus!"));
				e.Cancel = true;
			}
			else
			{
				// An empty string removes the error icon shown for an earlier empty entry.
				this.errorProvider.SetError((TextBox)sender, "");
			}
		}
		/// <summary>
		/// Checken, ob der Name nicht leer ist 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxAbsenderName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(((TextBox)sender).Text.Trim().Length == 0)
			{
				this.errorProvider.SetError((TextBox)sender, MultiLang.ml.ml_string(127,"Bitte füllen Sie den Absender Namen aus!"));
				e.Cancel = true;
			}
			else
			{
				this.errorProvider.SetError((TextBox)sender, "");
			}
		}
		#endregion

		#region Passwort muss eingegeben werden, damit das Profil verändert werden kann.
		/// <summary>
		/// Textbox des Passwortes bearbeitbar machen, wenn CheckBox gecheckt ist. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxPasswort_CheckedChanged(object sender, System.EventArgs e)
		{
			bool passwordYesNo = ((CheckBox)sender).Checked;
			// Unlike the other options, the requirement is written into Profile at the moment the
			// box is toggled.
			Profile.NeedsPassword = passwordYesNo;
			if(!passwordYesNo) 
			{
				textBoxPassword.Text ="";
				textBoxPassword.Enabled = false;
			}
			else 
			{
				textBoxPassword.Enabled = true;
				// Selecting the existing text lets a typed password replace it at once.
				textBoxPassword.SelectAll();
			}
		}
		#endregion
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
		/// Passwort um ein Profil zu verändern
		/// </summary>
		public bool PasswordYesNo
		{
			get
			{
				return checkBoxPasswort.Checked;
			}
			set
			{
				checkBoxPasswort.Checked = value;
			}
		}

		/// <summary>
		/// Last value assigned through Password; the getter compares the box against it to tell a
		/// loaded value from a newly typed one.
		/// </summary>
		private string _SecurePassword = "";
		/// <summary>
		/// Passwortstring des Passwortes aus der Textbox.
		/// </summary>
		public string Password
		{
			get
			{
				// Example: after Password = "abc" and no edit, the getter returns "abc" as stored;
				// once the user types "xyz", it returns Utilities.MD5("xyz").
				if( textBoxPassword.Text == _SecurePassword)
					return _SecurePassword;
				else
					return Utilities.MD5(textBoxPassword.Text);
			}
			set
			{
				textBoxPassword.Text = value;
				_SecurePassword = value;
			}
		}
		public System.Windows.Forms.TextBox textBoxPassword;
		public System.Windows.Forms.CheckBox checkBoxPasswort;
		private System.Windows.Forms.GroupBox groupBox2;

		/// <summary>
		/// Designer-built layout; captions and positions come from the resource file, and the Tag
		/// set at the end is replaced by LanguageSelect.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabAllgemein));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxLogoDelete = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoClose = new System.Windows.Forms.CheckBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.checkBoxPasswort = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.checkBoxLogoDelete);
			this.groupBox1.Controls.Add(this.checkBoxAutoClose);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// checkBoxLogoDelete
			// 
			resources.ApplyResources(this.checkBoxLogoDelete, "checkBoxLogoDelete");
			this.checkBoxLogoDelete.Name = "checkBoxLogoDelete";
			this.checkBoxLogoDelete.UseVisualStyleBackColor = true;
			// 
			// checkBoxAutoClose
			// 
			resources.ApplyResources(this.checkBoxAutoClose, "checkBoxAutoClose");
			this.checkBoxAutoClose.Name = "checkBoxAutoClose";
			this.checkBoxAutoClose.UseVisualStyleBackColor = true;
			// 
			// textBoxPassword
			// 
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// checkBoxPasswort
			// 
			resources.ApplyResources(this.checkBoxPasswort, "checkBoxPasswort");
			this.checkBoxPasswort.Name = "checkBoxPasswort";
			this.checkBoxPasswort.UseVisualStyleBackColor = true;
			this.checkBoxPasswort.CheckedChanged += new System.EventHandler(this.checkBoxPasswort_CheckedChanged);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.checkBoxPasswort);
			this.groupBox2.Controls.Add(this.textBoxPassword);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// TabAllgemein
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "TabAllgemein";
			this.Tag = "General";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
		}
	#endregion
	}
}
