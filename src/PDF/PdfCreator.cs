/*
 * Places the active profile's logos into the open Word document, hands PDF creation and mailing to
 * the subclass, and builds the mail body and the list of receivers. EmailPDF and FaxPDF run in a
 * fixed order: the subclass's CreatePDF produces the file and sets PdfPath, then MailPDF sends it.
 * EmailPDF can also lay a background under that file in between. CleanUp removes the shapes that
 * AddPicture collected in the shared ThisAddIn.Shapes list and can close the document without
 * saving. Failures are mostly logged and swallowed, so the callers go on with whatever result came
 * back.
 */
using iTextSharp.text.pdf;
using Microsoft.Office.Interop.Word;
using RalriLio.Office.WordAddin.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Word.Application;

namespace RalriLio.Office.WordAddin.PDF
{
    abstract partial class PdfCreator
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(PdfCreator));

        /// <summary>
        /// Subclasses must leave PdfPath pointing at the finished file, because EmailPDF reads it
        /// right after this call. MailPDF sends that file, and RequestStop ends the running job.
        /// </summary>
        abstract protected void CreatePDF(object type, object documentData);
        abstract protected void MailPDF();
        abstract public void RequestStop();

        /// <summary>
        /// Both EmailPDF and the subclass's MailPDF read this path, so it must be set before either
        /// of them touches the file.
        /// </summary>
        public string PdfPath { get; set; }

        /// <summary>
        /// Lädt und Plaziert ein Logo in Abhängigkeit, auf welcher Seite das Logo erscheinen soll
        /// </summary>
        public void PlaceLogos()
        {
            // Keine Logos, keine Matroschka
            if (MainController.Instance.ActProfile.Logos.Count <= 0)
                return;

            Document doc = Utilities.Application.ActiveDocument;
            // Word stays hidden while the shapes are inserted, and the finally block below shows
            // it again.
            Utilities.Application.Visible = false;

            object Missing = System.Type.Missing;
            // The count is taken once, before any logo is added, and every case below uses that
            // value.
            int PageCount = doc.ComputeStatistics(WdStatistic.wdStatisticPages, ref Missing);

            ProgressForm pr = new ProgressForm();
            pr.progressBar1.Style = ProgressBarStyle.Marquee;
            pr.progressBar1.MarqueeAnimationSpeed = 100;
            pr.Text = MultiLang.ml.ml_string(106, "Lade Logos");
            pr.labelMessage.Text = "";
            pr.progressBar1.Minimum = 0;
            // Each case below replaces these settings with a page-based range, so this logo-count
            // maximum lasts only until the first logo is handled.
            pr.progressBar1.Maximum = MainController.Instance.ActProfile.Logos.Count;
            pr.progressBar1.Step = 1;
            pr.Show();
            try
            {
                foreach (Logo l in MainController.Instance.ActProfile.Logos)
                {
                    logger.Debug("Logo geladen: " + l.Bezeichnung);
                    // Only these three placements are handled. A logo with any other value is
                    // logged and skipped.
                    switch (l.Auftreten)
                    {

                        case SeitenPosition.AlleSeiten:
                            pr.progressBar1.Minimum = 0;
                            pr.progressBar1.Maximum = PageCount;
                            pr.progressBar1.Value = 0;
                            pr.progressBar1.Step = 1;

                            // Page numbers are 1-based. With 3 pages the loop places the logo on
                            // pages 1, 2 and 3.
                            for (int i = 1; i <= PageCount; i++)
                            {
                                pr.labelMessage.Text = MultiLang.ml.ml_string(107, "Lade Logo ") + l.Bezeichnung + MultiLang.ml.ml_string(108, " für Seite ") + i.ToString();
                                pr.progressBar1.Value = i;
                                pr.Refresh();
                                // A page that already shows this logo is skipped, so running
                                // PlaceLogos again does not add copies.
                                if (!IsPictureOnPage(l, i))
                                    AddPicture(l, i);
                            }

                            break;
                        case SeitenPosition.ErsteSeite:
                            pr.progressBar1.Minimum = 0;
                            pr.progressBar1.Maximum = PageCount;
                            pr.progressBar1.Value = 0;
                            pr.progressBar1.Step = 1;
                            pr.labelMessage.Text = MultiLang.ml.ml_string(107, "Lade Logo ") + l.Bezeichnung + MultiLang.ml.ml_string(108, " für Seite ") + "1";
                            pr.progressBar1.Value = 1;
                            pr.Refresh();
                            if (!IsPictureOnPage(l, 1))
                                AddPicture(l, 1);

                            break;
                        case SeitenPosition.FolgendeSeiten:
                            pr.progressBar1.Minimum = 0;
                            pr.progressBar1.Maximum = PageCount;
                            pr.progressBar1.Step = 1;

                            // The loop starts at page 2, so a one-page document gets no logo of
                            // this kind.
                            for (int i = 2; i <= PageCount; i++)
                            {
                                pr.labelMessage.Text = MultiLang.ml.ml_string(107, "Lade Logo ") + l.Bezeichnung + MultiLang.ml.ml_string(108, " für Seite ") + i.ToString();
                                pr.progressBar1.Value = i;
                                pr.Refresh();
                                if (!IsPictureOnPage(l, i))
                                    AddPicture(l, i);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception stops all remaining logos. The raw message is shown to the user.
                logger.Error("Place Logos: " + ex.Message, ex);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The finally block always closes the progress form and makes Word visible and
                // active again, even after an error.
                pr.Close();
                Utilities.Application.Visible = true;
                Utilities.Application.Activate();
            }
        }

        /// <summary>
        /// Inserts one logo as a floating picture on the given page and adds the new shape to
        /// ThisAddIn.Shapes, so CleanUp can delete it later.
        /// </summary>
        private void AddPicture(Logo l, int page)
        {
            object Missing = System.Type.Missing;

            object goToWhat = WdGoToItem.wdGoToPage;

            object goToWhich = WdGoToDirection.wdGoToFirst;

            object goToCount = page;

            object goToName = System.Type.Missing;

            try
            {
                Application word = Utilities.Application;

                word.Selection.WholeStory();
                // The range this returns becomes the anchor, which ties the shape to the requested
                // page.
                Range range = word.Selection.GoTo(ref goToWhat, ref goToWhich, ref goToCount, ref goToName);
                // The picture is linked to the file at l.Path and is not stored in the document.
                object linkToFile = true;
                object saveWithDocument = false;
                Shape shape;
                // Logo positions are in millimetres and Word wants points. For example 25.4 mm
                // becomes 72 points.
                object left = word.MillimetersToPoints(l.Left);
                object top = word.MillimetersToPoints(l.Top);
                object anchor = range;

                // When ImageSupported is set, the size in mm from ScalePict is passed in.
                // Otherwise width and height are left missing, and Word uses the picture's own
                // size.
                if (l.ImageSupported)
                {
                    Core.Dimension dim = l.ScalePict();

                    object width = word.MillimetersToPoints(dim.Width);
                    object height = word.MillimetersToPoints(dim.Height);
                    shape = word.ActiveDocument.Shapes.AddPicture(l.Path, ref linkToFile, ref saveWithDocument, ref left, ref top, ref width, ref height, ref anchor);
                }
                else
                {
                    shape = word.ActiveDocument.Shapes.AddPicture(l.Path, ref linkToFile, ref saveWithDocument, ref left, ref top, ref Missing, ref Missing, ref anchor);
                }
                // With the anchor unlocked, Word can move the anchor as the text reflows.
                shape.LockAnchor = 0;
                shape.Select(ref Missing);
                // The position is now measured from the page edge, and no longer from the anchor
                // paragraph.
                word.Selection.ShapeRange.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage;
                word.Selection.ShapeRange.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;

                shape.WrapFormat.Type = WdWrapType.wdWrapBehind;
                shape.LayoutInCell = 0;

                // The mm offsets are set again after the change of reference frame, so they count
                // from the page corner. The values given to AddPicture were read in the old frame.
                shape.Left = word.MillimetersToPoints(l.Left);
                shape.Top = word.MillimetersToPoints(l.Top);
                // Being behind text keeps the logo from pushing the document's text aside.
                shape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBehindText);

                //An Liste der Bilder hinzufügen
                ThisAddIn.Shapes.Add(shape);
            }
            catch (Exception ex)
            {
                // An error is only logged here, so PlaceLogos goes on with the next page.
                logger.Error("Fehler beim AddPicture", ex);
            }
        }

        /// <summary>
        /// Erstellt das PDF und schickt es als Email-Anhang los
        /// ThreadStartObject: DocumentData und ob es sich um Fax oder E-Mail handelt
        /// </summary>
        public void EmailPDF(object ThreadStartObject)
        {
            Profile profile = MainController.Instance.ActProfile;

            // The ThreadStartObject is passed on unchanged. The subclass casts it and takes its
            // DocumentData.
            CreatePDF(Constants.MailType.Email, ThreadStartObject);

            // The background is laid into the file at PdfPath before mailing, so the sent file
            // already carries it; without it the job ends with an error and mails nothing.
            if (profile.HasPdfBackground)
            {
                PdfManipulator p = new PdfManipulator(PdfPath);
                if (!p.AddBackgroundToPDF(profile.PdfBackgroundPath))
                {
                    MessageBox.Show(MultiLang.ml.ml_string(155, "Das Hintergrund-PDF konnte nicht unter das PDF gelegt werden."),
                        MultiLang.ml.ml_string(105, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    RequestStop();
                    return;
                }
            }

            MailPDF();
        }

        /// <summary>
        /// Sendet ein Fax. 
        /// Der Empfaenger wird mit in ThreadStartObject übergeben, Soll in Constants.DocReceiver
        /// </summary>
        public void FaxPDF(object ThreadStartObject)
        {
            // Faxes skip the background step that EmailPDF has, so a fax is sent exactly as it was
            // exported.
            CreatePDF(Constants.MailType.Fax, ThreadStartObject);
            MailPDF();
        }

        /// <summary>
        /// Builds one mail text for one receiver. The parts come in this order: optional blank
        /// lines, greeting, optional comma, intro or custom body, closing text. For Outlook the
        /// whole text is wrapped in a styled span.
        /// </summary>
        protected string CreateEmailBody(Profile profile, Doctypes.DocumentData documentData, Constants.DocReceiver receiver)
        {
            System.Text.StringBuilder mailBody = null;
            try
            {
                string strCrLf = string.Empty;

                // The Outlook engine gets HTML, so its line breaks must be <br>. Other engines get
                // plain text. AppendLine also adds Environment.NewLine after each token.
                if (profile.EmailEngine == Constants.EmailEngine.MSOutlook)
                {
                    strCrLf = "<br>";
                }
                else
                {
                    strCrLf = "\n";
                }

                mailBody = new StringBuilder();

                // These lines add two empty lines before the greeting.
                if (profile.MailLeerzeileAmAnfangDesMailtextes)
                {
                    mailBody.AppendLine(strCrLf);
                    mailBody.AppendLine(strCrLf);
                }
                // This flag records that the greeting line has content. A line break is then added
                // after the greeting and the comma. When neither is present, only an empty line is
                // added.
                bool bAnredeFertig = false;
                //Anrede
                if (!String.IsNullOrEmpty(documentData.GetAnrede(receiver)))
                {
                    mailBody.Append(documentData.GetAnrede(receiver));
                    bAnredeFertig = true;
                }

                // The comma is added even when there is no greeting. Greeting "Hallo" plus the
                // comma gives "Hallo," followed by the break.
                if (profile.MailKommaNachAnrede)
                {
                    mailBody.Append(",");
                    bAnredeFertig = true;
                }

                mailBody.AppendLine(bAnredeFertig ? strCrLf : string.Empty);

                // A null EmailBody falls back to the profile's intro text. An empty but non-null
                // EmailBody gives no body and no intro.
                if (documentData.EmailBody == null)
                    mailBody.AppendLine(!String.IsNullOrEmpty(profile.MailEinleitungstext) ? profile.MailEinleitungstext + strCrLf : string.Empty);
                else
                    mailBody.AppendLine(!String.IsNullOrEmpty(documentData.EmailBody) ? documentData.EmailBody + strCrLf : string.Empty);
                if (!String.IsNullOrEmpty(profile.MailSchlusstext))
                    mailBody.AppendLine(profile.MailSchlusstext);


                // wg Ticket 96 - Schrift bei outlook default
                if (profile.EmailEngine == Constants.EmailEngine.MSOutlook)
                {
                    string css = "";
                    // The font settings become inline CSS. Only settings that are not empty are
                    // added.
                    if (profile.EmailFontName != string.Empty)
                        css = css + " font-family:" + profile.EmailFontName + ";";
                    if (profile.EmailFontSize != string.Empty)
                        css = css + " font-size:" + profile.EmailFontSize.Replace(",", ".") + "pt;";
                    if (css != string.Empty)
                    {
                        css = "<span style='" + css + "'>";
                        // The span opens at the very start, before any leading blank lines, and
                        // closes after the closing text.
                        mailBody.Insert(0, css);
                        mailBody.Append("</span>");
                    }
                }
                logger.Debug(mailBody.ToString());
            }
            catch (Exception ex)
            {
                logger.Error("Fehler bei CreateEmailBody", ex);
            }
            return mailBody.ToString();
        }

        /// <summary>
        /// Chooses who receives the mail from the addresses in the document data. A receiver counts
        /// as present whenever its address is not null, so an empty string still counts.
        /// </summary>
        protected List<Constants.DocReceiver> GetEmailReceivers(Doctypes.DocumentData data)
        {
            List<Constants.DocReceiver> retList = new List<Constants.DocReceiver>();
            try
            {
                // Only when both addresses exist does the user choose in a dialog. With one
                // address, no dialog is shown.
                if (data.KundeMail != null && data.AgenturMail != null)
                {
                    //Empfänger wählen
                    Empfaenger mailrec = new Empfaenger();

                    if (mailrec.ShowDialog() == DialogResult.OK)
                    {
                        if (mailrec.checkBoxAgentur.Checked)
                            retList.Add(Constants.DocReceiver.Agentur);
                        if (mailrec.checkBoxKunde.Checked)
                            retList.Add(Constants.DocReceiver.Kunde);
                        if (retList.Count == 0)
                        {
                            // This exception is caught by the catch below, which logs it and
                            // returns the empty list, so nothing is mailed.
                            throw new Exception(MultiLang.ml.ml_string(98, "Sie haben keinen Empfänger angegeben!"));
                        }
                    }
                    else
                    {
                        // A cancelled dialog also returns no receivers, so MailPDF sends nothing.
                        return new List<Constants.DocReceiver>();
                    }
                }
                else
                {
                    if (data.KundeMail != null)
                        retList.Add(Constants.DocReceiver.Kunde);
                    if (data.AgenturMail != null)
                        retList.Add(Constants.DocReceiver.Agentur);
                }

                // With neither address, one mail goes to the general receiver. How that receiver's
                // address is found is decided by DocumentData.
                if (retList.Count == 0)
                    retList.Add(Constants.DocReceiver.Allgemein);
            }
            catch (Exception ex)
            {
                logger.Error("GetEmailReceivers", ex);
            }
            return retList;
        }

        /// <summary>
        /// Runs after the PDF has been produced. It removes the placed logos and may close the
        /// document. Errors are only logged.
        /// </summary>
        protected void CleanUp(Profile profile)
        {
            try
            {
                if (profile.DeleteLogosAfterPrint)
                {
                    // Only shapes placed by AddPicture are held in this list, and it is emptied
                    // after they are deleted. A shape that is already gone does not stop the rest.
                    foreach (Shape shape in ThisAddIn.Shapes)
                        try { shape.Delete(); }
                        catch (Exception ex) { logger.Error("CleanUp:", ex); }

                    // The list is replaced with a new one, so the next job starts without the
                    // shapes that were just deleted.
                    ThisAddIn.Shapes = new List<Shape>();
                }

                // Word-Dokument schliessen
                if (profile.AllgemeinDocumentAutoClose)
                {
                    Object saveChanges = false;
                    Object originalFormat = System.Type.Missing;
                    Object routeDocument = System.Type.Missing;
                    // The document is closed without saving, so the logo shapes and any other
                    // unsaved changes are lost.
                    Utilities.Application.ActiveDocument.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                }
            }
            catch (Exception ex)
            {
                logger.Error("CleanUp:", ex);
            }
        }
    }
}
