/*
 * Adds the add-in's entries to Word's menu and handles three of their clicks. AddMenuBar puts a
 * popup on the active menu bar and fills it with five caption-only buttons, each wired to a click
 * handler. The options handler loads the profile named in the settings, asks for its password when
 * the profile requires one, and opens the options window on it. The fax handler passes the fax
 * action to StartPdfJob, and the HTML-mail handler reports any failure in a message box.
 */
using Microsoft.Office.Core;
using RalriLio.Office.WordAddin.HTML;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.Prefs;
using System;
using System.Threading;
using System.Windows.Forms;

namespace RalriLio.Office.WordAddin
{
  public partial class MenuBar
  {
    private CommandBarButton Button_Fax;
    private CommandBarButton Button_HtmlMail;
    private CommandBarButton Button_Optionen;

    public ThisAddIn Addin { get; private set; }

    /// <summary>
    /// The thread of the last PDF job.
    /// </summary>
    internal Thread PdfThread { get; private set; }

    /// <summary>
    /// Puts the temporary popup with the add-in's entries on Word's active menu bar.
    /// </summary>
    public void AddMenuBar()
    {
      // The last argument marks the popup as temporary, so Word does not keep it once the
      // application closes; the Type.Missing values fill the optional COM parameters.
      CommandBarPopup popup = (CommandBarPopup)this.Addin.Application.CommandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
      popup.Caption = this.menuCaption;
      popup.Tag = this.menuTag;

      // Buttons appear in the popup in the order they are added here.
      this.Button_EmailPDF = this.AddButton(popup, this.menuPDFErstellen, this.Button_EmailPDF_Click);
      this.Button_Fax = this.AddButton(popup, "PDF erstellen und faxen", this.Button_Fax_Click);
      this.Button_HtmlMail = this.AddButton(popup, "Als HTML-Mail senden", this.Button_HtmlMail_Click);
      this.Button_DoSettings = this.AddButton(popup, this.menuSettingsAufrufen, this.Button_DoSettings_Click);
      this.Button_Optionen = this.AddButton(popup, "Optionen", this.Button_Optionen_Click);
    }

    private CommandBarButton AddButton(CommandBarPopup popup, string caption, _CommandBarButtonEvents_ClickEventHandler click)
    {
      CommandBarButton button = (CommandBarButton)popup.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
      button.Caption = caption;
      button.Style = MsoButtonStyle.msoButtonCaption;
      button.Click += click;
      return button;
    }

    /// <summary>
    /// Opens the options on the profile in use; a profile that needs a password opens only for
    /// the one whose MD5 it holds.
    /// </summary>
    private void Button_Optionen_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      IProfile profile = Profile.LoadBinaryProfileOrCreateNew(MainController.Instance.Settings.UsedProfile);
      if (profile.NeedsPassword)
      {
        using (PasswordForm passwordForm = new PasswordForm())
        {
          if (passwordForm.ShowDialog() != DialogResult.OK)
            return;
          // The typed password is hashed with Utilities.MD5 and compared with the stored value. A
          // cancelled prompt returns silently and a mismatch shows an error; neither opens the
          // options.
          if (Utilities.MD5(passwordForm.Password) != profile.Password)
          {
            MessageBox.Show(MultiLang.ml.ml_string(148, "Das Passwort ist falsch!"), MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
        }
      }
      using (Preferences preferences = new Preferences(profile))
        preferences.ShowDialog();
    }

    private void Button_Fax_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      this.StartPdfJob(creator => creator.FaxPDF);
    }

    private void Button_HtmlMail_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      try
      {
        new HtmlMail().SendHtmlMail();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }
  }
}
