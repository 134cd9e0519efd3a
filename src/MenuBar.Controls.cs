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
      CommandBarPopup popup = (CommandBarPopup)this.Addin.Application.CommandBars.ActiveMenuBar.Controls.Add((object)MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, (object)true);
      popup.Caption = this.menuCaption;
      popup.Tag = this.menuTag;

      this.menuCommand = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.menuCommand.Caption = this.menuPDFErstellen;
      this.menuCommand.Style = MsoButtonStyle.msoButtonCaption;
      this.menuCommand.Click += new _CommandBarButtonEvents_ClickEventHandler(this.menuCommand_Click);

      this.Button_Fax = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.Button_Fax.Caption = "PDF erstellen und faxen";
      this.Button_Fax.Style = MsoButtonStyle.msoButtonCaption;
      this.Button_Fax.Click += new _CommandBarButtonEvents_ClickEventHandler(this.Button_Fax_Click);

      this.Button_HtmlMail = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.Button_HtmlMail.Caption = "Als HTML-Mail senden";
      this.Button_HtmlMail.Style = MsoButtonStyle.msoButtonCaption;
      this.Button_HtmlMail.Click += new _CommandBarButtonEvents_ClickEventHandler(this.Button_HtmlMail_Click);

      this.Button_DoSettings = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.Button_DoSettings.Caption = this.menuSettingsAufrufen;
      this.Button_DoSettings.Style = MsoButtonStyle.msoButtonCaption;
      this.Button_DoSettings.Click += new _CommandBarButtonEvents_ClickEventHandler(this.Button_DoSettings_Click);

      this.Button_Optionen = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.Button_Optionen.Caption = "Optionen";
      this.Button_Optionen.Style = MsoButtonStyle.msoButtonCaption;
      this.Button_Optionen.Click += new _CommandBarButtonEvents_ClickEventHandler(this.Button_Optionen_Click);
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
