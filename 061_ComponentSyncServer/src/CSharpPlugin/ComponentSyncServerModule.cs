/*
 * Exposes a COM-visible factory that the host calls to get the ComponentSync server module, along
 * with the module itself, which creates, destroys and notifies editor documents. New documents get
 * focus and are then initialized. Destroyed documents are disposed before the base class releases
 * them. Server connect and disconnect notifications are passed on to every open document's view
 * model.
 */
using System;
using DXP;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using ComponentSync.Server.ServerDocument;

namespace CSharpPlugin
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new ComponentSync.Server.ComponentSyncServerModule();
        }
    }
}

namespace ComponentSync.Server
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ComponentSyncServerModule : ServerModule
    {
        public ComponentSyncServerModule()
            : base(Constants.ServerName)
        {
        }

        #region ------------  Document management  ------------

        public override void DestroyDocument(IServerDocument document)
        {
            DestroyServerDocument(document);
            base.DestroyDocument(document);
        }

        /// <summary>
        /// Initialize assigns the view model synchronously, before its first await, so the returned
        /// document already has a MainViewModel even while asynchronous setup is still running.
        /// </summary>
        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            var document = new ComponentSyncServerDocument(this, kind, fileName);
            document.Focus();
            document.View.SetFocus();
            document.Initialize();
            return document;
        }

        #endregion

        public override void ReceiveNotification(INotification argNotification)
        {
            var systemNotification = argNotification as ISystemNotification;
            if (systemNotification == null)
            {
                return;
            }
            if (systemNotification.GetCode() == (int)SystemNotification.SERVER_CONNECTED ||
                systemNotification.GetCode() == (int)SystemNotification.SERVER_DISCONNECTED)
            {
                // The cast treats each document of this module as a ComponentSyncServerDocument,
                // which holds because NewDocumentInstance creates only that type.
                for (int i = 0; i < DocumentCount; i++)
                {
                    ((ComponentSyncServerDocument)GetDocuments(i)).MainViewModel.HandleServerConnectionChanged();
                }
            }
        }

        private void DestroyServerDocument(IServerDocument document)
        {
            (document as IDisposable)?.Dispose();
        }
    }
}
