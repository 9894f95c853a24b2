using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
using RT_ClientServerInterface;

namespace Melnotro.Views.Common
{
    /// <summary>Base of the WPF panels of server views.</summary>
    public class BasePanel : UserControl
    {
    }

    /// <summary>
    /// Entry of a server's panels: the host creates it and calls Initialize with its client and the
    /// server module; the derived class registers its panels in DoInit.
    /// </summary>
    [ComVisible(true)]
    public abstract class EntryServer : IDisposable
    {
        private readonly List<ServerPanelView> views = new List<ServerPanelView>();

        protected IClient Client { get; private set; }

        protected IServerModule Server { get; private set; }

        public void Initialize(IClient client, IServerModule server)
        {
            Client = client;
            Server = server;
            DoInit(client, server);
        }

        protected abstract void DoInit(IClient client, IServerModule server);

        /// <summary>Puts the panel in a host panel form and adds it to the server's views under the name.</summary>
        protected void RegisterPanel(BasePanel panel, string viewName, string caption)
        {
            var form = new WpfServerPanelForm(panel) { Text = caption ?? viewName };
            var view = new ServerPanelView(form, viewName, caption ?? viewName);
            views.Add(view);
            Server?.AddServerView(view);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            foreach (var view in views)
            {
                Server?.RemoveServerView(view);
                view.Dispose();
            }
            views.Clear();
        }
    }

    /// <summary>
    /// Entry of the panels of one document: the host creates it for a document and calls Initialize;
    /// the derived class makes its document views in DoInit and registers them with the document.
    /// </summary>
    [ComVisible(true)]
    public abstract class EntryServerDocument : IDisposable
    {
        private readonly List<IServerDocumentView> views = new List<IServerDocumentView>();

        protected ServerDocumentReference DocumentReference { get; private set; }

        public void Initialize(IClient client, IServerDocument document)
        {
            DocumentReference = new ServerDocumentReference(document);
            DoInit(client, DocumentReference);
        }

        protected abstract void DoInit(IClient client, ServerDocumentReference documentReference);

        /// <summary>Adds the view to the document.</summary>
        protected void RegisterPanel(IServerDocumentView view)
        {
            if (view == null)
                return;
            views.Add(view);
            DocumentReference?.Document?.AddView(view);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            views.Clear();
            DocumentReference?.Dispose();
            DocumentReference = null;
        }
    }
}
