using System;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>
    /// Creates the report e-mail in the user's Outlook (through its COM automation object) for the user to send.
    /// </summary>
    public class OutlookEmailService
    {
        private const string ProgId = "Outlook.Application";
        private const int MailItem = 0;

        public bool IsAvailable => Type.GetTypeFromProgID(ProgId) != null;

        public void Send(string to, string subject, string body, string attachmentPath)
        {
            Type outlookType = Type.GetTypeFromProgID(ProgId);
            if (outlookType == null)
            {
                throw new InvalidOperationException("Outlook is not installed.");
            }

            dynamic outlook = Activator.CreateInstance(outlookType);
            dynamic mail = outlook.CreateItem(MailItem);
            mail.To = to;
            mail.Subject = subject;
            mail.Body = body;
            mail.Attachments.Add(attachmentPath);
            mail.Display(false);
        }
    }
}
