/*
 * Base for the mail senders. CreateByType maps Direkt to SMTP and MSOutlook to Outlook, and
 * returns null for any other value, so callers must check for null before sending.
 */
using log4net;
using Microsoft.Win32;
using System.Security.Permissions;

namespace RalriLio.Office.WordAddin.Core
{
    internal abstract class SendMail
    {
        public abstract void SendEmailWithAttachement(string an, string von, string betreff, string emailText, string fileName);

        public static SendMail CreateByType(Constants.EmailEngine engine)
        {
            SendMail retVal = null;
            switch (engine)
            {
                case Constants.EmailEngine.Direkt:
                    retVal = new SendMailSmtp();
                    break;
                case Constants.EmailEngine.MSOutlook:
                    retVal = new SendMailOutlook();
                    break;
                default:
                    retVal = null;
                    break;
            }
            return retVal;
        }
    }
}
