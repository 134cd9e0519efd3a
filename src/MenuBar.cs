/*
 * Builds the add-in's Word menu and runs its commands. The constructor removes any popup carrying
 * the menu tag before AddMenuBar runs. The email command goes through StartPdfJob, which chooses
 * the profile, reads the active document and picks a creator from the PDF engine setting. It then
 * starts the chosen creator method on a new thread with the document data and the active profile.
 * The settings command opens the template editor.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using RalriLio.Office.WordAddin.Core;
using RalriLio.Office.WordAddin.Doctypes;
using RalriLio.Office.WordAddin.PDF;
using System;
using System.Threading;

namespace RalriLio.Office.WordAddin
{
  public partial class MenuBar
  {
    private CommandBarButton Button_EmailPDF;
    private CommandBarButton Button_DoSettings;

    private string menuTag;
    private string menuCaption;
    private string menuPDFErstellen;
    private string menuSettingsAufrufen;
    

    public MenuBar(ThisAddIn addin)
    {
      this.Addin = addin;
      this.menuTag = Constants.MENU_TAG;
      this.menuCaption = Constants.MENU_CAPTION;
      this.menuPDFErstellen = Constants.MENU_PDF_ERSTELLEN;
      this.menuSettingsAufrufen = Constants.MENU_SETTINGS;
      // The delete runs first, so a popup with the same tag left in the active menu bar is removed
      // before the menu is added again.
      this.DeleteMenuBar();
      this.AddMenuBar();
    }


    public void DeleteMenuBar()
    {
      try
      {
        // FindControl searches by tag, with the visible-only and recursive flags set; null means
        // no menu exists yet, so there is nothing to delete.
        CommandBarPopup popup = (CommandBarPopup)this.Addin.Application.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, Type.Missing, this.menuTag, true, true);
        if (popup == null)
          return;
        popup.Delete(true);
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }
    }


    private void Button_EmailPDF_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      // The lambda only selects which creator method serves as the thread start; StartPdfJob
      // creates the creator before calling it.
      this.StartPdfJob(creator => creator.EmailPDF);
    }

    /// <summary>
    /// Chooses the profile, reads the document and runs the job of the creator that the PDF
    /// engine names on its own STA thread, since PdfPrinter ends the thread it runs on.
    /// </summary>
    private void StartPdfJob(Func<PdfCreator, ParameterizedThreadStart> job)
    {
      try
      {
        Document doc = this.Addin.Application.ActiveDocument;
        MainController.Instance.ChooseProfile(doc);
        DocumentData documentData = DocumentFactory.CreateByDoc(doc);

        PdfCreator creator;
        // Any engine value other than MSPDFAddin, HotFolder included, gets a PdfPrinter.
        if ((Constants.PDFEngine)MainController.Instance.Settings.PDFEngine == Constants.PDFEngine.MSPDFAddin)
          creator = new PdfMSAddin();
        else
          creator = new PdfPrinter();

        this.PdfThread = new Thread(job(creator));
        // The apartment state has to be set before Start, or the call throws.
        this.PdfThread.SetApartmentState(ApartmentState.STA);
        this.PdfThread.Start(new ThreadStartObject { DocumentData = documentData, Profile = MainController.Instance.ActProfile });
      }
      catch (Exception ex)
      {
        // This catch covers only profile choice, document reading and thread start; exceptions
        // inside the started job do not reach it.
        System.Windows.Forms.MessageBox.Show(ex.Message, MultiLang.ml.ml_string(105, "Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
      }
    }


    private void Button_DoSettings_Click(CommandBarButton Ctrl, ref bool CancelDefault)
    {
      PPVorlageEdit.Open();
    }
  }
}
