using Microsoft.Office.Core;
using RalriLio.Office.WordAddin.PDF;
using System;

namespace RalriLio.Office.WordAddin
{
  public partial class MenuBar
  {
    private CommandBarButton menuCommand;
    private CommandBarButton Button_DoSettings;

    private string menuTag;
    private string menuCaption;
    private string menuPDFErstellen;
    private string menuSettingsAufrufen;
    

    public MenuBar(ThisAddIn addin)
    {
      this.Addin = addin;
      this.menuTag = "EvlavelMenu";
      this.menuCaption = "&Evlavel";
      this.menuPDFErstellen = "&PDF erstellen und mailen";
      this.menuSettingsAufrufen = "Dokumentvorlage bearbeiten";
      this.DeleteMenuBar();
      this.AddMenuBar();
    }


    public void DeleteMenuBar()
    {
      try
      {
        CommandBarPopup commandBarPopup1 = (CommandBarPopup)(object)this.Addin.Application.CommandBars.ActiveMenuBar.FindControl((object)MsoControlType.msoControlPopup, Type.Missing, (object)this.menuTag, (object)true, (object)true);
        if (commandBarPopup1 == null)
          return;
        commandBarPopup1.Delete((object)true);
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }
    }


    private void menuCommand_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
    }


    private void Button_DoSettings_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      PPVorlageEdit.Open();
    }
  }
}
