/*
 * Makes the PDF by printing the active document to a PDF printer driver and watching the output
 * folder for the file the driver writes. CreatePDF runs on a worker thread, which it records. A
 * FileSystemWatcher's handlers set PdfPath, createdPDF, lastWrite and pdfReady, and CreatePDF
 * polls these fields until the file is finished or 30 seconds pass without a write. MailPDF then
 * mails the file. RequestStop disposes the watcher and aborts the recorded thread. DoSend always
 * calls it at the end, so each job's thread ends after mailing.
 */
using log4net;
using Microsoft.Office.Interop.Word;
using RalriLio.Office.WordAddin.Core;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Word.Application;

namespace RalriLio.Office.WordAddin.PDF
{
    class PdfPrinter : PdfCreator
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PdfPrinter));

        /// <summary>
        /// The fields up to type are set in CreatePDF and used later by MailPDF and DoSend.
        /// </summary>
        private Application app;
        private Profile profile;
        private Core.SendMail sendMail;
        private Doctypes.DocumentData documentData;
        private Constants.MailType type;
        /// <summary>
        /// The watcher lives from CreatePDF until RequestStop, which disposes it and sets it to
        /// null.
        /// </summary>
        private System.IO.FileSystemWatcher fs;

        /// <summary>
        /// This holds Word's active printer as it was before SetPrinter switched it. It stays null
        /// when no printer was chosen.
        /// </summary>
        private string defaultPrinter;

        /// <summary>
        /// Der Name der PDF-Datei, die von dem PDF-Drucker erstellt wird
        /// </summary>
        private string createdPDF;

        /// <summary>
        /// Gibt an ob der PDF-Drucker eine Datei geschrieben hat
        /// </summary>
        private bool pdfReady;

        /// <summary>
        /// When the printer last wrote a PDF into the output folder, or when printing ended
        /// </summary>
        private DateTime lastWrite;

        /// <summary>
        /// This is the thread that called CreatePDF. RequestStop aborts it, even when RequestStop
        /// is called from another method.
        /// </summary>
        private Thread myThread;

        /// <summary>
        /// Switches Word's active printer, but saves the current one first. An empty name keeps the
        /// current printer and leaves defaultPrinter as it is. Because of that, the restore call in
        /// finally does nothing in that case.
        /// </summary>
        private void SetPrinter(string printerName)
        {
            try
            {
                if (string.IsNullOrEmpty(printerName))
                {
                    logger.Info("Der übergebene Druckername ist leer, es wird der Standarddrucker verwendet");
                    return;
                }
                else
                {
                    defaultPrinter = app.ActivePrinter;
                    logger.Debug("Der Drucker \"" + printerName + "\" wird gesetzt.");
                    app.ActivePrinter = printerName;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Fehler beim Setzen des Druckers", ex);
            }
        }



        protected override void CreatePDF(object otype, object threadStartObject)
        {
            myThread = Thread.CurrentThread;
            type = (Constants.MailType)otype;

            try
            {
                app = Utilities.Application;
                ThreadStartObject o = (ThreadStartObject)threadStartObject;
                documentData = o.DocumentData;
                profile = MainController.Instance.ActProfile;

                sendMail = Core.SendMail.CreateByType(profile.EmailEngine);

                // Logo auf Briefpapier platzieren
                if (profile.Logos.Count > 0)
                {
                    PlaceLogos();
                }

                // The chosen printer must be the PDF driver whose output folder matches
                // PDFOutputPath. Otherwise the wait loop below times out.
                SetPrinter(MainController.Instance.Settings.CurrentSelectedPrinter);

                object oMissing = System.Type.Missing;

                object oPrintOutOutputFileName = System.Type.Missing;
                object oPrintOutFrom = System.Type.Missing;
                object oPrintOutRange = WdPrintOutRange.wdPrintAllDocument;
                object oPrintOutCopies = 1;
                object oPrintOutPageType = WdPrintOutPages.wdPrintAllPages;
                object oPrintOutPrintToFile = false;
                object oPrintOutCollate = false;
                // Background printing is off, so PrintOut returns only after Word has handed off
                // the print job. CleanUp can therefore run right after it.
                object oPrintOutBackground = false;
                object oPrintOutFileName = System.Type.Missing;
                object oPrintOutPages = "";

                // The watcher is started before PrintOut, so a file written while printing is not
                // missed.
                fs = new FileSystemWatcher();
                fs.Path = MainController.Instance.Settings.PDFOutputPath;
                // Any PDF written into this folder counts as the printer's output. The last event
                // decides which path is used.
                fs.Filter = "*.pdf";
                fs.NotifyFilter = NotifyFilters.LastWrite;
                fs.Created += new FileSystemEventHandler(fs_Created);
                fs.Changed += new FileSystemEventHandler(fs_Changed);
                fs.EnableRaisingEvents = true;

                app.PrintOut(
                    ref oPrintOutBackground,
                    ref oMissing,
                    ref oPrintOutRange,
                    ref oPrintOutOutputFileName,
                    ref oPrintOutFrom,
                    ref oMissing,
                    ref oMissing,
                    ref oPrintOutCopies,
                    ref oPrintOutPages,
                    ref oPrintOutPageType,
                    ref oPrintOutPrintToFile,
                    ref oPrintOutCollate,
                    ref oPrintOutFileName,
                    ref oMissing,
                    ref oMissing,
                    ref oMissing,
                    ref oMissing,
                    ref oMissing,
                    ref oMissing);

                // The logos are already in the print job, so they can be deleted, and the document
                // closed, before the file is finished.
                CleanUp(profile);

                //Warten bis der Drucker sein PDF fertig gespoolt und gespeichert hat: the file is
                // done once the printer has closed it. A printer that writes nothing there for 30
                // seconds, as when the print is cancelled, ends the job with an error.
                lastWrite = DateTime.Now;
                // IsClosed is reached only after an event has set pdfReady, and with it PdfPath.
                // Every further write pushes lastWrite forward. For example, writes at 2 s and 5 s
                // and the file closed at 6 s end the loop at about 6 s.
                while (!pdfReady || !IsClosed(PdfPath))
                {
                    // The 30 seconds count from the last write. A file that stays locked with no
                    // new writes for 30 seconds also ends the job here. At 100 ms per pass that is
                    // about 300 passes.
                    if (DateTime.Now - lastWrite > TimeSpan.FromSeconds(30))
                        throw new Exception(MultiLang.ml.ml_string(154, "Der PDF-Drucker hat kein PDF in den Ausgabepfad geschrieben."));
                    Thread.Sleep(100);
                    logger.Debug("Thread alive");
                }

            }
            catch (System.Threading.ThreadAbortException exThread)
            {
                logger.Error("Der Thread wurde beendet [CreateAndMailPDF]", exThread);
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [CreateAndMailPDF]", ex);
                MessageBox.Show(MultiLang.ml.ml_string(113, "Es ist ein Fehler aufgetreten:\n") + ex.Message,
                    MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // RequestStop aborts this thread, so EmailPDF or FaxPDF never reach mailing after
                // an error.
                RequestStop();
            }
            finally
            {
                // This runs on success, on error and on abort, so Word always gets back the
                // printer it had before.
                SetPrinter(defaultPrinter);
            }
        }

        /// <summary>
        /// Stops the watcher before aborting the thread, so no late event changes the fields.
        /// Called on the worker thread itself, Abort ends that thread. The catch below logs the
        /// abort, and the runtime raises it again.
        /// </summary>
        public override void RequestStop()
        {
            try
            {
                fs.EnableRaisingEvents = false;
                fs.Created -= new FileSystemEventHandler(fs_Created);
                fs.Changed -= new FileSystemEventHandler(fs_Changed);
                fs.Dispose();
                fs = null;

                myThread.Abort();
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [RequestStop]", ex);
            }
        }

        private void fs_Changed(object sender, FileSystemEventArgs e)
        {
            // The first write event may come before the printer has finished the file, which
            // CreatePDF waits for.
            PdfPath = e.FullPath;
            createdPDF = e.Name;
            lastWrite = DateTime.Now;
            pdfReady = true;
        }

        private void fs_Created(object sender, FileSystemEventArgs e)
        {
            // This handler runs on a watcher thread and does the same as fs_Changed. The polling
            // loop in CreatePDF reads the fields it sets.
            PdfPath = e.FullPath;
            createdPDF = e.Name;
            lastWrite = DateTime.Now;
            pdfReady = true;
        }

        /// <summary>
        /// True once no one else holds the file open, so the printer has finished writing it.
        /// </summary>
        private static bool IsClosed(string path)
        {
            try
            {
                // Opening with FileShare.None fails with an IOException while another process
                // still has the file open. A missing file raises FileNotFoundException, which is
                // also an IOException, so it too counts as not closed.
                File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None).Close();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        protected override void MailPDF()
        {
            DoSend();
        }

        private void DoSend()
        {
            try
            {
                foreach (Constants.DocReceiver receiver in GetEmailReceivers(documentData))
                {
                    string myBody = CreateEmailBody(profile, documentData, receiver);
                    // e.Name is relative to the watched folder, so this path names the same file
                    // as PdfPath, including any background EmailPDF laid into it.
                    string attachmentPath = MainController.Instance.Settings.PDFOutputPath + @"\" + createdPDF;

                    sendMail.SendEmailWithAttachement(
                        documentData.GetMailAdress(receiver, type),
                        MainController.Instance.Settings.AbsenderEmail,
                        documentData.GetEmailSubject(receiver, type),
                        myBody,
                        attachmentPath);
                }
            }
            catch (System.Threading.ThreadAbortException exThread)
            {
                logger.Error("Der Thread wurde beendet [DoSend]", exThread);
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei [DoSend]", ex);
                MessageBox.Show(MultiLang.ml.ml_string(109, "Es ist ein Fehler aufgetreten: ") + ex.Message);
                RequestStop();
            }
            finally
            {
                // Every path through DoSend ends by stopping the watcher and aborting the current
                // thread. On an error, the catch has already called RequestStop once.
                RequestStop();
            }
        }


    }
}
