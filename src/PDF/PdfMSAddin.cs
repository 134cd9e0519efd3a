/*
 * Produces the PDF with Word's own export and mails it through the send engine the profile
 * chooses. CreatePDF fills the fields that MailPDF reads later, so CreatePDF must run first. It
 * places the logos, exports to the configured output folder, then calls CleanUp. On any failure it
 * shows a message and aborts the current thread, so no mail is sent.
 */
using log4net;
using Microsoft.Office.Interop.Word;
using RalriLio.Office.WordAddin.Core;
using RalriLio.Office.WordAddin.PDF;
using System;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Word.Application;

namespace RalriLio.Office.WordAddin.PDF
{
    class PdfMSAddin : PdfCreator
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PdfMSAddin));
        /// <summary>
        /// These four fields are set only in CreatePDF, and MailPDF uses them afterwards.
        /// </summary>
        private Doctypes.DocumentData documentData;
        private Profile profile;
        private Core.SendMail sendMail;
        private Constants.MailType type;

        protected override void CreatePDF(object otype, object threadStartObject)
        {
            type = (Constants.MailType)otype;

            Object oMissing = System.Type.Missing;
            try
            {
                Application word = Utilities.Application;
                ThreadStartObject o = (ThreadStartObject)threadStartObject;
                documentData = o.DocumentData;
                profile = MainController.Instance.ActProfile;

                // The send engine is created before the fax check below, because it is needed for
                // every job.
                sendMail = Core.SendMail.CreateByType(profile.EmailEngine);

                // A fax cannot go through the Outlook engine, so this combination is stopped
                // before any logo is placed or file written.
                if (type == Constants.MailType.Fax && profile.EmailEngine == Constants.EmailEngine.MSOutlook)
                {
                    throw new Exception(MultiLang.ml.ml_string(110, "Faxe können nicht mit der E-Mail Methode \"Direkt\" versendet werden!"));
                }

                if (profile.Logos.Count > 0)
                {
                    PlaceLogos();
                }

                Utilities.Application.System.Cursor = WdCursorType.wdCursorWait;


                // The file name comes from the document data, and the folder from the settings. If
                // the path cannot be built it is null, and the export then fails into the catch
                // below.
                PdfPath = getValidPDFSavePath(documentData.PDFFilename);
                logger.Info("Der angegebene PDF Pfad zum Speichern des PDF lautet: " + PdfPath);

                try
                {
                    // The whole document is exported to PDF and is not opened afterwards. It is
                    // optimized for print and has no bookmarks. Document properties and IRM are
                    // left out, structure tags are kept, missing fonts are drawn as bitmaps, and
                    // the file is not PDF/A. With wdExportAllDocument the 1, 1 page range is
                    // ignored.
                    word.ActiveDocument.ExportAsFixedFormat(
                         PdfPath,
                         WdExportFormat.wdExportFormatPDF,
                         false,
                         WdExportOptimizeFor.wdExportOptimizeForPrint,
                         WdExportRange.wdExportAllDocument, 1, 1,
                         WdExportItem.wdExportDocumentContent, false, false,
                         WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                         true, true, false, ref oMissing
                    );
                }
                catch (Exception exExport)
                {
                    logger.Error("Fehler beim Erstellen des PDF [CreateAndMailPDF]", exExport);
                    // The placed logos are cleaned up also when the export fails.
                    CleanUp(profile);
                    throw new Exception(MultiLang.ml.ml_string(111, "Fehler beim Export in Word."));
                }

                // CleanUp runs only after the export, because the PDF must still contain the
                // logos.
                CleanUp(profile);
            }
            catch (System.Threading.ThreadAbortException exThread)
            {
                logger.Error("Der Thread wurde unerwartet unterbrochen [CreateAndMailPDF]", exThread);
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [CreateAndMailPDF]", ex);
                MessageBox.Show(MultiLang.ml.ml_string(112, "Das PDF konnte nicht erstellt werden:\n") +
                    ex.Message, MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Without its PDF the job ends here, so no mail goes out with an older file.
                System.Threading.Thread.CurrentThread.Abort();
            }
        }

        protected override void MailPDF()
        {
            // One mail is sent for each receiver. Each gets its own body, address and subject, and
            // all of them get the same file at PdfPath.
            foreach (Constants.DocReceiver receiver in GetEmailReceivers(documentData))
            {
                string myBody = CreateEmailBody(profile, documentData, receiver);

                sendMail.SendEmailWithAttachement(
                    documentData.GetMailAdress(receiver,type),
                    MainController.Instance.Settings.AbsenderEmail,
                    documentData.GetEmailSubject(receiver, type),
                    myBody,
                    PdfPath);
            }
        }

        private static string getValidPDFSavePath(string desiredPDFName)
        {
            string result = null;
            try
            {
                // Folder and file name are joined with a backslash. On an exception, null is
                // returned and the error is logged.
                result = MainController.Instance.Settings.PDFOutputPath + @"\" + Utilities.GetValidFileName(desiredPDFName);
            }
            catch (Exception ex)
            {
                logger.Error("Es konnte kein gültiger Pfad erstellt werden [getValidPDFSavePath]", ex);
            }
            return result;
        }

        /// <summary>
        /// Export and mailing run to the end within each call, so there is nothing to stop. A
        /// failed background step in EmailPDF ends the job only through its return.
        /// </summary>
        public override void RequestStop()
        {

        }
    }
}
