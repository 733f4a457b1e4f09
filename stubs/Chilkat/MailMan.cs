// Stand-in for the Chilkat mail component: the members the project calls, handing the mail on to
// System.Net.Mail.
using System;
using System.Net;
using System.Net.Mail;

namespace Chilkat
{
    public class MailMan
    {
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; } = 25;
        public bool SmtpSsl { get; set; }
        public bool StartTLS { get; set; }
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        public string LastErrorText { get; private set; } = "";
        public int LastSmtpStatus { get; private set; }

        /// <summary>
        /// The stand-in carries no component licence of its own, so there is nothing to unlock.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        public bool SendEmail(Email email)
        {
            try
            {
                using (SmtpClient client = new SmtpClient(SmtpHost, SmtpPort))
                using (MailMessage message = email.ToMailMessage())
                {
                    client.EnableSsl = SmtpSsl || StartTLS;
                    if (!string.IsNullOrEmpty(SmtpUsername))
                        client.Credentials = new NetworkCredential(SmtpUsername, SmtpPassword);
                    client.Send(message);
                }
                LastSmtpStatus = 250;
                LastErrorText = "";
                return true;
            }
            catch (SmtpException ex)
            {
                LastSmtpStatus = (int)ex.StatusCode;
                LastErrorText = ex.ToString();
            }
            catch (Exception ex)
            {
                LastErrorText = ex.ToString();
            }
            return false;
        }

        public bool CloseSmtpConnection()
        {
            return true;
        }
    }
}
