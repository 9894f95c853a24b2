using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// A WinForms form the host docks as a panel.
    /// </summary>
    public class ServerPanelForm : Form
    {
        public ServerPanelForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }

    /// <summary>
    /// A WinForms form the host shows as a document editor.
    /// </summary>
    public class ServerEditorForm : Form
    {
        public ServerEditorForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }
    }

    /// <summary>
    /// Base of the views: a form with a view name. The host reaches the form by its window handle
    /// (GetHandle, from ExternalForm) to dock it; disposing the view disposes the form.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ServerFormView : ExternalForm, IServerView
    {
        private readonly string viewName;

        protected ServerFormView(Form argFrm, string argViewName) : base(argFrm)
        {
            viewName = argViewName;
        }

        public string GetViewName()
        {
            return viewName;
        }

        /// <summary>
        /// Called by the host once the window that holds the form exists, and when it is gone.
        /// </summary>
        public virtual void ParentWindowCreated()
        {
        }

        public virtual void ParentWindowDestroyed()
        {
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == ServiceNames.ServerViewServiceName || base.SupportsServiceImpl(argServiceName);
        }
    }

    /// <summary>
    /// A panel not tied to a document, e.g. a tool panel of a server.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerPanelView : ServerFormView
    {
        public ServerPanelView(ServerPanelForm argFrm, string argViewName, string argCaption) : base(argFrm, argViewName)
        {
            argFrm.Text = argCaption;
        }
    }

    /// <summary>
    /// Base of the views that show a document: forwards notifications to the form when it handles
    /// them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ServerDocumentFormView : ServerFormView, IServerDocumentView
    {
        protected ServerDocumentFormView(Form argFrm, string argViewName, IServerDocument argOwnerDocument) : base(argFrm, argViewName)
        {
            OwnerDocument = argOwnerDocument;
        }

        public IServerDocument OwnerDocument { get; protected set; }

        public IServerDocument GetOwnerDocument()
        {
            return OwnerDocument;
        }

        public virtual void ReceiveNotification(INotification argNotification)
        {
            (Frm as INotificationHandler)?.HandleNotification(argNotification);
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == ServiceNames.ServerDocumentViewServiceName || base.SupportsServiceImpl(argServiceName);
        }
    }

    /// <summary>
    /// The editor view of a document.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerDocumentEditorView : ServerDocumentFormView
    {
        public ServerDocumentEditorView(ServerEditorForm argFrm, string argViewName, IServerDocument argOwnerDocument) : base(argFrm, argViewName, argOwnerDocument)
        {
        }
    }

    /// <summary>
    /// A panel that belongs to one document.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerDocumentPanelView : ServerDocumentFormView
    {
        public ServerDocumentPanelView(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument) : base(argFrm, argViewName, argOwnerDocument)
        {
        }
    }
}
