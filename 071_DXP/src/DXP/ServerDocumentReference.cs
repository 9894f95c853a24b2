using System;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Holds a document for a panel or model while the document is open: it lets go of the
    /// document when the host announces that the document is closing, or when disposed.
    /// </summary>
    public class ServerDocumentReference : INotificationHandler, IDisposable
    {
        public ServerDocumentReference(IServerDocument argDocument)
        {
            Document = argDocument;
            if (argDocument != null)
            {
                GlobalVars.Client?.RegisterNotificationHandler(this);
            }
        }

        public IServerDocument Document { get; private set; }

        public bool IsAlive
        {
            get { return Document != null; }
        }

        public void HandleNotification(INotification argNotification)
        {
            var documentNotification = argNotification as IDocumentNotification;
            if (documentNotification != null && Document != null
                && documentNotification.GetCode() == NotificationCode.DocumentNotificationCode.DocumentClosing
                && ReferenceEquals(documentNotification.GetServerDocument(), Document))
            {
                Dispose();
            }
        }

        public void Dispose()
        {
            if (Document == null)
            {
                return;
            }
            Document = null;
            GlobalVars.Client?.UnregisterNotificationHandler(this);
        }
    }
}
