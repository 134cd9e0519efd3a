/*
 * Opens the active Word document as an HTML mail in Outlook. SendHtmlMail selects the profile,
 * builds the document data and passes it to SendMail. SendMail asks which receivers apply and, for
 * each one, assembles the body text, address and subject. SendEmailWithAttachement attaches to or
 * starts Outlook, creates and displays a mail, and handles the signature. It inserts the text and
 * the document's HTML, copied through the clipboard, then saves the item without sending it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using log4net;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using Outlook = Microsoft.Office.Interop.Outlook;

using RalriLio.Office.WordAddin.Doctypes;
using RalriLio.Office.WordAddin.PDF;
using RalriLio.Office.WordAddin.PDF.mapping;

using Word = Microsoft.Office.Interop.Word;

namespace RalriLio.Office.WordAddin.HTML
{
    public class HtmlMail
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(HtmlMail));
        public HtmlMail()
        {
        }

        /// <summary>
        /// ChooseProfile has to run before CreateByDoc and SendMail, because body, addresses and
        /// subjects read MainController.Instance.ActProfile.
        /// </summary>
        public void SendHtmlMail()
        {
            DocumentData documentData;

            MainController.Instance.ChooseProfile(Utilities.Application.ActiveDocument);

            documentData = DocumentFactory.CreateByDoc(Utilities.Application.ActiveDocument);
            this.SendMail(documentData);
        }

        /// <summary>
        /// One mail is built and opened per receiver. An empty receiver list, for example after the
        /// dialog is cancelled, means no mail is opened.
        /// </summary>
        private void SendMail(DocumentData documentData)
        {
            Profile profile = MainController.Instance.ActProfile;

            foreach (Constants.DocReceiver rec in GetEmailReceivers(documentData))
            {
                string emailBody = CreateEmailBody(profile, documentData, rec);

                string to = documentData.GetMailAdress(rec, Constants.MailType.Email);
                string from = MainController.Instance.Settings.AbsenderEmail;
                string subject = documentData.GetEmailSubject(rec, Constants.MailType.Email);
                string pdfPath = MainController.Instance.Settings.PDFOutputPath + "\\" + documentData.PDFFilename;

                SendEmailWithAttachement(documentData, to, from, subject, emailBody, pdfPath);
            }
        }

        protected string CreateEmailBody(Profile profile, DocumentData documentData, Constants.DocReceiver receiver)
        {
            StringBuilder emailBody = null;
            try
            {
                string zAbsatz = string.Empty;
                // zAbsatz is the paragraph break for the engine. AppendLine also adds
                // Environment.NewLine after each piece, and SendEmailWithAttachement later turns
                // every Environment.NewLine into "<br>".
                if (profile.EmailEngine == Constants.EmailEngine.MSOutlook)
                {
                    zAbsatz = "<br>";
                }
                else
                {
                    zAbsatz = "\n";
                }

                emailBody = new StringBuilder();

                // With this profile option the body starts with two empty paragraphs; under
                // Outlook each becomes "<br><br>".
                if (profile.MailLeerzeileAmAnfangDesMailtextes)
                {
                    emailBody.AppendLine(zAbsatz);
                    emailBody.AppendLine(zAbsatz);
                }

                bool hatText = false;
                if (!string.IsNullOrEmpty(documentData.GetAnrede(receiver)))
                {
                    emailBody.Append(documentData.GetAnrede(receiver));
                    hatText = true;
                }

                // The comma is added whenever the profile asks for it, even if no salutation was
                // written, and it counts as text for the break that follows.
                if (profile.MailKommaNachAnrede)
                {
                    emailBody.Append(",");
                    hatText = true;
                }

                // Under Outlook, for example, "Sehr geehrte Damen und Herren," followed by this
                // line ends as "Sehr geehrte Damen und Herren,<br><br>", which leaves an empty
                // line after the salutation.
                emailBody.AppendLine(hatText ? zAbsatz : string.Empty);
                // Null means the document has no email body property, so the profile intro is used
                // instead. A stored empty body writes no intro at all, even if the profile has
                // one.
                if (documentData.EmailBody == null)
                {
                    emailBody.AppendLine(!string.IsNullOrEmpty(profile.MailEinleitungstext) ? profile.MailEinleitungstext + zAbsatz : string.Empty);
                }
                else
                {
                    emailBody.AppendLine(!string.IsNullOrEmpty(documentData.EmailBody) ? documentData.EmailBody + zAbsatz : string.Empty);
                }

                if (!string.IsNullOrEmpty(profile.MailSchlusstext))
                {
                    emailBody.AppendLine(profile.MailSchlusstext);
                }

                logger.Debug(emailBody.ToString());
            }
            catch (System.Exception ex)
            {
                logger.Error("Fehler bei CreateEmailBody", ex);
            }
            return emailBody.ToString();
        }

        /// <summary>
        /// Errors anywhere while building the mail are logged as fatal and shown with the exception
        /// message. The method does not rethrow.
        /// </summary>
        public void SendEmailWithAttachement(DocumentData documentData, string an, string von, string betreff, string emailText, string fileName)
        {
            try
            {
                bool useOwnSignature = false;
                Microsoft.Office.Interop.Outlook._Application outlook = null;

                // Attaches to the running Outlook through the running object table when a process
                // named OUTLOOK exists; otherwise it starts a new Outlook instance through COM.
                if (Process.GetProcessesByName("OUTLOOK").Count() > 0)
                {
                    outlook = Marshal.GetActiveObject("Outlook.Application") as Microsoft.Office.Interop.Outlook._Application;
                }
                else
                {
                    //In case of there is no outlook instance running
                    outlook = new Microsoft.Office.Interop.Outlook.Application();
                }
                Outlook._NameSpace olNS = outlook.GetNamespace("MAPI");
                olNS.Logon(null, null, null, null);

                MailItem mailItem = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
                // With an empty address, as for the Allgemein receiver, the mail opens without a
                // recipient.
                if (!string.IsNullOrEmpty(an))
                {
                    mailItem.Recipients.Add(an).Resolve();
                }
                mailItem.Subject = betreff;

                // The popup is looked up in the mail's inspector before Display. Its buttons are
                // matched below by caption against the configured Outlook signature name.
                CommandBarPopup popupObject = (Microsoft.Office.Core.CommandBarPopup)mailItem.GetInspector.CommandBars.FindControl(Type.Missing, 5608, Type.Missing, Type.Missing);

                mailItem.Display(false);
                mailItem.BodyFormat = OlBodyFormat.olFormatHTML;

                // With the Outlook signature type, every button whose caption equals the
                // configured name is executed. If the popup is not found, the signature is read
                // from the signatures folder instead and appended after the content.
                if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Outlook)
                {
                    if (popupObject != null)
                    {
                        foreach (Microsoft.Office.Core.CommandBarButton button in popupObject.Controls)
                        {
                            if (button.Caption == MainController.Instance.Settings.OutlookSignatur)
                            {
                                button.Execute();
                            }
                        }
                    }
                    else
                    {
                        useOwnSignature = true;
                    }                    
                }
                else if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Eigene)
                {
                    // The stored setting stays as it is; only the mail's copy gets the line breaks.
                    emailText = emailText + MainController.Instance.Settings.EigeneSignatur.Replace("\n", Environment.NewLine);
                }

                // The insert position is computed from the body as it is now, which includes any
                // signature div, so the mail text and then the document content land at its start.
                int pos = this.findInsertPosition(mailItem.HTMLBody);

                string documentContent = this.OpenDoc(MainController.Instance.Settings.PDFOutputPath + "\\" + documentData.PDFFilename);
                // Every Environment.NewLine in the text becomes "<br>", including those from
                // CreateEmailBody and from the own signature. For example, "Grüße\nTeam" in the
                // setting ends as "Grüße<br>Team".
                string mailText = new StringBuilder("<p class=MsoNormal>").Append(emailText.Replace(Environment.NewLine, "<br>")).Append("</p>").ToString();
                // The document content is the HTML markup returned by OpenDoc, nested inside the
                // mail's existing body.
                mailItem.HTMLBody = mailItem.HTMLBody.Insert(pos, mailText + documentContent);

                // This runs only when the Outlook signature was requested but the menu control was
                // missing.
                if(useOwnSignature)
                {
                    // This appends to the end of the whole HTML string, after the body's closing
                    // tags.
                    mailItem.HTMLBody = mailItem.HTMLBody + this.ReadSignature();
                }

                logger.Debug(mailItem.HTMLBody);
                // Save stores the item in Outlook. Send is never called, so the displayed mail
                // stays unsent.
                mailItem.Save();
            }
            catch (Exception ex)
            {
                logger.Fatal("Die E-Mail konnte nicht versendet werden.", ex);
                MessageBox.Show(MultiLang.ml.ml_string(97, "Fehler beim Versenden der E-Mail:\n") + ex.Message);
            }
        }

        /// <summary>
        /// Looks in the roaming Microsoft\Signatures folder for .htm files whose name without
        /// extension equals the configured signature name, e.g. "Standard.htm" for "Standard".
        /// Relative "Standard_files/" references are rewritten to point into that folder, so linked
        /// images resolve inside the mail. An empty string is returned when the folder, a matching
        /// file or its content is missing.
        /// </summary>
        private string ReadSignature()
        {
            string signaturePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Signatures";

            string body = string.Empty;
            string s_signature = string.Empty;
            DirectoryInfo Dir = new DirectoryInfo(signaturePath);
            if (Dir.Exists)
            {
                FileInfo[] SigFiles = Dir.GetFiles("*.htm");
                if (SigFiles.Length > 0)
                {
                    for (int i = 0; i < SigFiles.Count(); i++)
                    {
                        using (var reader = new StreamReader(SigFiles[i].FullName, Encoding.Default))
                            body = reader.ReadToEnd();

                        if (!string.IsNullOrEmpty(body))
                        {
                            string filename = SigFiles[i].Name.Replace(SigFiles[i].Extension, string.Empty);
                            if (filename == MainController.Instance.Settings.OutlookSignatur)
                            {
                                s_signature = body.Replace(filename + "_files/", signaturePath + "/" + filename + "_files/");
                            }
                        }
                    }
                }
            }
            return s_signature;
        }

        /// <summary>
        /// Takes the HTML of the whole active document from the clipboard rather than from the file
        /// at path.
        /// </summary>
        public string OpenDoc(string path)
        {
            String htmlContent = "";

            try
            {
                Word.Document docSource = Utilities.Application.ActiveDocument;
                // Selecting the whole story and copying it replaces the user's clipboard contents
                // and leaves the entire document selected.
                docSource.ActiveWindow.Selection.WholeStory();
                docSource.ActiveWindow.Selection.Copy();

                IDataObject iData = Clipboard.GetDataObject();
                iData.SetData(iData.GetData(DataFormats.Html).ToString());

                Stream st = new MemoryStream(System.Text.Encoding.Default.GetBytes(iData.GetData(DataFormats.Html).ToString()));
                StreamReader read = new StreamReader(st);
                htmlContent = read.ReadToEnd();
            }
            catch (Exception ex)
            {
                // On failure the message is shown and htmlContent stays empty for the trimming
                // below.
                MessageBox.Show(ex.Message);

            }

            // docHeader and docFooter come from StringExtensions. Their lengths are cut from the
            // start and the end of the clipboard text, so only the markup between them is
            // returned.
            string docHeader = StringExtensions.Before(htmlContent, "<html");
            string docFooter = StringExtensions.After(htmlContent, "</html>");
            htmlContent = htmlContent.Substring(0, htmlContent.Length - docFooter.Length);
            htmlContent = htmlContent.Remove(0, docHeader.Length);
            return htmlContent;
        }

        /// <summary>
        /// If both addresses exist, a dialog asks which receivers to mail, and cancelling returns
        /// an empty list. Confirming with no box checked throws, and the catch below only logs it,
        /// so the list is again empty and no mail is made. With at most one address, the present
        /// ones are added without asking. With none, the list holds only Allgemein, which gives one
        /// mail without recipient or salutation.
        /// </summary>
        protected List<Constants.DocReceiver> GetEmailReceivers(DocumentData data)
        {
            List<Constants.DocReceiver> list = new List<Constants.DocReceiver>();
            try
            {
                if (data.KundeMail != null && data.AgenturMail != null)
                {
                    Empfaenger empfaenger = new Empfaenger();
                    if (empfaenger.ShowDialog() == DialogResult.OK)
                    {
                        if (empfaenger.checkBoxAgentur.Checked)
                        {
                            list.Add(Constants.DocReceiver.Agentur);
                        }
                        if (empfaenger.checkBoxKunde.Checked)
                        {
                            list.Add(Constants.DocReceiver.Kunde);
                        }
                        if (list.Count == 0)
                        {
                            throw new Exception(MultiLang.ml.ml_string(98, "Sie haben keinen Empfänger angegeben!"));
                        }
                    }
                    else
                    {
                        return new List<Constants.DocReceiver>();
                    }
                }
                else
                {
                    if (data.KundeMail != null)
                    {
                        list.Add(Constants.DocReceiver.Kunde);
                    }
                    if (data.AgenturMail != null)
                    {
                        list.Add(Constants.DocReceiver.Agentur);
                    }
                }

                if (list.Count == 0)
                {
                    list.Add(Constants.DocReceiver.Allgemein);
                }
            }
            catch (Exception ex)
            {
                logger.Error("GetEmailReceivers", ex);
            }
            return list;
        }

        /// <summary>
        /// The body is lowercased only for searching; the returned index is applied to the original
        /// HTMLBody. The search for "&lt;body" starts at index 1. For example,
        /// "&lt;html&gt;&lt;body&gt;&lt;div class=x&gt;text" gives 25, just after "&lt;div
        /// class=x&gt;". Without a div after the body tag, the result is the index just past the
        /// body tag's "&gt;".
        /// </summary>
        private int findInsertPosition(string messageBody)
        {
            messageBody = messageBody.ToLower();
            int bodyStartPos = messageBody.IndexOf("<body", 1);
            int bodyEndPos = messageBody.IndexOf(">", bodyStartPos);
            int divBegPos = messageBody.IndexOf("<div", bodyEndPos);
            int signPos = 0;
            if (divBegPos > 0)
            {
                //HTML Mail hat Signatur
                signPos = messageBody.IndexOf(">", divBegPos) + 1; //<div> 
            }
            else
            {
                signPos = bodyEndPos + 1;
            }
            return signPos;
        }
    }
}
