/*
 * Sends one file as an attachment through the SMTP host of the active profile. The mail text is
 * followed by a signature taken either from Outlook's plain-text signature file or from the
 * settings. Any failure is logged and shown in a message box rather than thrown. The finally block
 * disposes message, attachment and client whether sending worked or not.
 */
using System;
using System.Text;
using System.Net.Mail;
using log4net;

namespace RalriLio.Office.WordAddin.Core
{
    /// <summary>
    /// sendet email über smtp
    /// </summary>
    internal class SendMailSmtp : SendMail
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SendMailSmtp));
        private MailMessage message;

        public override void SendEmailWithAttachement(string an, string von, string betreff, string emailText, string fileName)
        {
            // Declared outside the try so the finally block can dispose whatever was created
            // before a failure.
            Attachment data = null;
            SmtpClient client = null;
            try
            {
                client = new SmtpClient();
                client.Host = MainController.Instance.ActProfile.CustomMailServer;
                message = new MailMessage();
                // An invalid sender or recipient address throws here and ends up in the catch
                // below.
                message.From = new MailAddress(von);
                message.To.Add(an);
                message.Subject = betreff;

                // Signatur auslesen 
                string signatur = "";
                if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Outlook)   // Outlook - Signatur
                {
                    // Reads the plain-text variant of the selected Outlook signature; a missing
                    // file throws and is reported as a send failure.
                    signatur = System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable(Constants.APPDATADIR) + @"\Microsoft\Signatures\" + MainController.Instance.Settings.OutlookSignatur + ".txt");
                }
                else if (MainController.Instance.Settings.SignaturTyp == (int)Constants.SignaturTyp.Eigene)  // eigene Signatur
                {
                    signatur = MainController.Instance.Settings.EigeneSignatur;
                }

                // Mail Text mit Signatur übergeben
                StringBuilder sbText = new StringBuilder(emailText);
                // AppendLine adds the line break after the signature, not before it, so the text
                // Hallo with the signature Gruss gives HalloGruss followed by a newline.
                sbText.AppendLine(signatur);
                message.Body = sbText.ToString();
                data = new Attachment(fileName);

                message.Attachments.Add(data);

                client.Send(message);
                System.Windows.Forms.MessageBox.Show(MultiLang.ml.ml_string(124,"Ihre Nachricht wurde erfolgreich gesendet!"), "Nachricht versendet", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                logger.Fatal("Die E-Mail konnte nicht über den SMTP - Server versendet werden.", e);
                System.Windows.Forms.MessageBox.Show(MultiLang.ml.ml_string(97,"Fehler beim Versenden der E-Mail:\n") + e.Message);
            }
            finally
            {
                // Also when sending fails, the attachment lets go of the PDF and the client of
                // its connection.
                if (message != null)
                    message.Dispose();
                if (data != null)
                    data.Dispose();
                if (client != null)
                    client.Dispose();
            }
        }
    }
}
