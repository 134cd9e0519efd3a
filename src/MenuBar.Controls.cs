using Microsoft.Office.Core;
using System;
using System.Threading;

namespace RalriLio.Office.WordAddin
{
  public partial class MenuBar
  {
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

      this.Button_DoSettings = (CommandBarButton)popup.Controls.Add((object)MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, (object)true);
      this.Button_DoSettings.Caption = this.menuSettingsAufrufen;
      this.Button_DoSettings.Style = MsoButtonStyle.msoButtonCaption;
      this.Button_DoSettings.Click += new _CommandBarButtonEvents_ClickEventHandler(this.Button_DoSettings_Click);
    }
  }
}
