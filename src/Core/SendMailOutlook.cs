using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using stdole;
using log4net;

namespace RalriLio.Office.WordAddin.Core
{
    /// <summary>
    /// Sendet emails über Outlook
    /// </summary>
    internal class SendMailOutlook : SendMail
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SendMailOutlook));

        /// <summary>
        /// Builds the mail in Outlook, displays it and saves it; errors are logged and shown, not
        /// rethrown.
        /// </summary>
        public override void SendEmailWithAttachement(string an, string von, string betreff, string emailText, string fileName)
        {
            try
            {
                bool addSignatur = false;

                // Check wether Outlook is already running
                Outlook._Application oApp = null;
                // Attaches to a running Outlook instead of starting a second one.
                if (Process.GetProcessesByName("OUTLOOK").Count() > 0)
                {
                    // Outlook dll seems to pop up an annoying "port blocked" messagebox
                    // when given the process is already there
                    // => use "GetActiveObject" instead of new instances
                    oApp = Marshal.GetActiveObject("Outlook.Application") as Outlook._Application;
                }
                else
                {
                    // Starts a new Outlook instance.
                    oApp = new Outlook.Application();
                }

                Outlook._NameSpace oNS = oApp.GetNamespace("MAPI");

                // Anmeldung
                oNS.Logon("", "", Type.Missing, Type.Missing);

                // Erstelle Email
                Outlook.MailItem oMessage = (Outlook.MailItem)oApp.CreateItem(Outlook.OlItemType.olMailItem);

                // Empfänger hinzufügen
                if (!String.IsNullOrEmpty(an))
                {
                    oMessage.Recipients.Add(an).Resolve();
                }
                oMessage.Subject = betreff;

                //  Get a handle on the signature COM Add-in
                // Control id 5608 is looked up as the signature menu of the inspector; it may be
                // null, which leads to reading the signature file.
                Microsoft.Office.Core.CommandBarPopup officeSignatures = (Microsoft.Office.Core.CommandBarPopup)oMessage.GetInspector.CommandBars.FindControl(Type.Missing, 5608, Type.Missing, Type.Missing);

                // The signature appears only after Display, so the body must be read after this
                // call.
                oMessage.Display(false); //Must be Called to create the default signature

                oMessage.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;

                // SignaturTyp 1 uses an Outlook signature, 0 the own text; other values add none.
                if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Outlook)   // Outlook - Signatur
                {
                    // Set the signature and get existing body content
                    if (officeSignatures != null)
                    {
                        foreach (Microsoft.Office.Core.CommandBarButton oSignatureButton in officeSignatures.Controls)
                        {
                            if (oSignatureButton.Caption == MainController.Instance.Settings.OutlookSignatur)
                            {
                                oSignatureButton.Execute();
                            }
                        }
                    }
                    else
                    {
                        addSignatur = true;
                    }
                }
                else if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Eigene)  // eigene Signatur
                {
                    // Normalises the signature's line breaks so the later replace with <br> catches
                    // them; the stored setting stays as it is.
                    emailText += MainController.Instance.Settings.EigeneSignatur.Replace("\n", Environment.NewLine);
                }

                // find insert position
                int insertPosition = findInsertPosition(oMessage.HTMLBody);
                // sub-class text, so it will look normal even our message text is sub-classed (every Outlook version did this different)
                // position at beginning of text, so we can add our message
                string toInsert = new System.Text.StringBuilder("<p class=MsoNormal>").Append(emailText.Replace(Environment.NewLine, "<br>")).Append("</span></p>").ToString();
                // Insert Text
                oMessage.HTMLBody = oMessage.HTMLBody.Insert(insertPosition, toInsert);  // insert text

                if (addSignatur)
                {
                    oMessage.HTMLBody += ReadSignature();
                }

                // Mail Inhalt im Debug fenster anzeigen
                logger.Debug(oMessage.HTMLBody);

                // Anhang hinzufügen
                // Type 1 attaches a copy of the file.
                oMessage.Attachments.Add(fileName, 1);

                //Alle Änderungen speichern
                oMessage.Save();
            }
            catch (Exception e)
            {
                logger.Fatal("Die E-Mail konnte nicht versendet werden.", e);
                System.Windows.Forms.MessageBox.Show(MultiLang.ml.ml_string(97,"Fehler beim Versenden der E-Mail:\n") + e.Message);
            }
        }

        /// <summary>
        /// Finds the .htm signature whose name equals the setting and makes its relative image
        /// folder paths absolute; returns empty if none matches.
        /// </summary>
        private string ReadSignature()
        {
            string sApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string sDefaultSignaturePath = sApplicationData + @"\Microsoft\Signatures";

            string body = string.Empty;
            string returnValue = string.Empty;

            DirectoryInfo diSignature = new DirectoryInfo(sDefaultSignaturePath);
            if (diSignature.Exists)
            {
                FileInfo[] signatureFiles = diSignature.GetFiles("*.htm");
                if (signatureFiles.Length > 0)
                {

                    for (int i = 0; i < signatureFiles.Count(); i++)
                    {

                        StreamReader reader = new StreamReader(signatureFiles[i].FullName, Encoding.Default);
                        body = reader.ReadToEnd();
                        reader.Close();
                        reader.Dispose();
                        if (!String.IsNullOrEmpty(body))
                        {
                            string signatureName = signatureFiles[i].Name.Replace(signatureFiles[i].Extension, String.Empty);

                            if (signatureName == MainController.Instance.Settings.OutlookSignatur)
                            {
                                returnValue = body.Replace(signatureName + "_files/", sDefaultSignaturePath + "/" + signatureName + "_files/");
                                // Both the English "_files" and German "-Dateien" folder names are
                                // rewritten.
                                returnValue = returnValue.Replace(signatureName + "-Dateien/", sDefaultSignaturePath + "/" + signatureName + "-Dateien/");
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the index just after the first div tag following body, or after the body tag
        /// itself; the search starts at index 1.
        /// </summary>
        private int findInsertPosition(string messageBody)
        {
            messageBody = messageBody.ToLower();
            // find <body
            // find end of tag <body tag
            // find first div
            // find end of tag
            // get substring until beginning of actual text
            int indexB = messageBody.IndexOf("<body", 1);
            int indexE = messageBody.IndexOf(">", indexB);
            int indexD = messageBody.IndexOf("<div", indexE);
            int ret;
            if (indexD > 0)
            {
                ret = messageBody.IndexOf(">", indexD) + 1;
            }
            else
            {
                ret = indexE + 1;
            }
            return ret;
        }
    }
}
