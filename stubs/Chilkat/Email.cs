// Stand-in for the Chilkat mail component: an e-mail message, sent by MailMan.
using System.Collections.Generic;
using System.Net.Mail;

namespace Chilkat
{
    public class Email
    {
        private readonly List<MailAddress> to = new List<MailAddress>();
        private readonly List<string> attachments = new List<string>();

        public string Subject { get; set; }
        public string Body { get; set; }
        public string From { get; set; }

        public string AddFileAttachment(string path)
        {
            // The content type is fixed and the file is only read when the mail is sent.
            attachments.Add(path);
            return "application/octet-stream";
        }

        public bool AddTo(string friendlyName, string emailAddress)
        {
            to.Add(new MailAddress(emailAddress, friendlyName));
            return true;
        }

        internal MailMessage ToMailMessage()
        {
            MailMessage message = new MailMessage();
            message.From = new MailAddress(From);
            message.Subject = Subject;
            message.Body = Body;
            foreach (MailAddress address in to)
                message.To.Add(address);
            foreach (string path in attachments)
                message.Attachments.Add(new Attachment(path));
            return message;
        }
    }
}
