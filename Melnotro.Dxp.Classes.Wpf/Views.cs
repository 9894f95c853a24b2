using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms.Integration;
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>A view model that receives the notifications the host sends to its document view.</summary>
    public interface IServerViewNotificationHandler
    {
        void ReceiveNotification(INotification notification);
    }

    /// <summary>The host's list of the notification codes a view wants.</summary>
    public interface INotificationCodeList
    {
        void AddNotificationCode(int code);
    }

    /// <summary>A view that tells the host which notifications to send it.</summary>
    public interface IViewWithNotificationFilter
    {
        void GetNotificationHandlers(INotificationCodeList notificationCodeList);
    }

    /// <summary>A document view the host can ask to focus one of its activities (tabs).</summary>
    public interface IDocumentViewChangeFocus
    {
        void SetFocusTo(string activityName);
    }

    /// <summary>A panel whose updates depend on whether it is shown.</summary>
    public interface IVisibilityDependentPanel
    {
        IVisibilityHandler VisibilityHandler { get; }
    }

    /// <summary>Runs the update at once while the panel is shown; while hidden it remembers it for the next showing.</summary>
    public class DefaultPanelVisibilityHandler : IVisibilityHandler
    {
        private readonly Action action;
        private bool isVisible;
        private bool isActionPending;

        public DefaultPanelVisibilityHandler(Action action, bool isVisible, bool isActionPending)
        {
            this.action = action ?? throw new ArgumentNullException(nameof(action));
            this.isVisible = isVisible;
            this.isActionPending = isActionPending;
        }

        public bool IsVisible => isVisible;

        public void DoAction()
        {
            if (isVisible)
            {
                isActionPending = false;
                action();
            }
            else
            {
                isActionPending = true;
            }
        }

        public void VisibleChanged(bool value)
        {
            isVisible = value;
            if (isVisible && isActionPending)
                DoAction();
        }
    }

    /// <summary>
    /// The host form of a WPF panel: the WPF content sits in an element host filling the form. Content
    /// made by a factory is created when the form gets its window. Showing and hiding the form is told to
    /// the content's visibility handler.
    /// </summary>
    public class WpfServerPanelForm : ServerPanelForm
    {
        private readonly ElementHost host = new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill };
        private Func<UIElement> createContent;
        private Action<UIElement> onContentCreated;

        public WpfServerPanelForm(UIElement content)
        {
            Controls.Add(host);
            host.Child = content;
        }

        public WpfServerPanelForm(Func<UIElement> createContent, Action<UIElement> onContentCreated)
        {
            this.createContent = createContent ?? throw new ArgumentNullException(nameof(createContent));
            this.onContentCreated = onContentCreated;
            Controls.Add(host);
        }

        /// <summary>The WPF content; made now when it was left to the factory.</summary>
        public UIElement Content
        {
            get
            {
                EnsureContent();
                return host.Child;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureContent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            var panel = (host.Child as IVisibilityDependentPanel) ?? ((host.Child as FrameworkElement)?.DataContext as IVisibilityDependentPanel);
            panel?.VisibilityHandler?.VisibleChanged(Visible);
            ((host.Child as FrameworkElement)?.DataContext as IVisibilityHandler)?.VisibleChanged(Visible);
        }

        private void EnsureContent()
        {
            if (createContent == null)
                return;
            var factory = createContent;
            createContent = null;
            host.Child = factory();
            onContentCreated?.Invoke(host.Child);
            onContentCreated = null;
        }
    }

    /// <summary>A document panel showing WPF content; it hands the host's notifications to the registered handlers.</summary>
    public class WpfDocumentView : ServerDocumentPanelView
    {
        private readonly List<IServerViewNotificationHandler> handlers = new List<IServerViewNotificationHandler>();

        public WpfDocumentView(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, string argCaption = null)
            : base(argFrm, argViewName, argOwnerDocument)
        {
            Caption = argCaption ?? argViewName;
            argFrm.Text = Caption;
        }

        public string Caption { get; }

        public void RegisterServerViewNotificationHandler(IServerViewNotificationHandler handler)
        {
            if (handler != null && !handlers.Contains(handler))
                handlers.Add(handler);
        }

        public void UnregisterServerViewNotificationHandler(IServerViewNotificationHandler handler)
        {
            handlers.Remove(handler);
        }

        public override void ReceiveNotification(INotification argNotification)
        {
            base.ReceiveNotification(argNotification);
            foreach (var handler in handlers.ToArray())
                handler.ReceiveNotification(argNotification);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                handlers.Clear();
            base.Dispose(disposing);
        }
    }

    /// <summary>Shows a host external form (a native window) inside WPF: the form's window is placed in a WinForms panel.</summary>
    public class WpfExternalFormHolder : IDisposable
    {
        private readonly System.Windows.Forms.Panel panel;

        public WpfExternalFormHolder(System.Windows.Forms.Panel panel)
        {
            this.panel = panel ?? throw new ArgumentNullException(nameof(panel));
            Element = new WindowsFormsHost { Child = panel };
            panel.Resize += (s, e) => FitExternalForm();
        }

        public UIElement Element { get; }

        /// <summary>Lets go of the external form and frees the host and its panel.</summary>
        public void Dispose()
        {
            ExternalForm = null;
            (Element as IDisposable)?.Dispose();
            panel.Dispose();
        }

        public IExternalForm ExternalForm { get; private set; }

        public void SetExternalForm(IExternalForm externalForm)
        {
            ExternalForm = externalForm;
            var handle = GetHandle(externalForm);
            if (handle != IntPtr.Zero)
                SetParent(handle, panel.Handle);
            FitExternalForm();
        }

        private void FitExternalForm()
        {
            var handle = GetHandle(ExternalForm);
            if (handle != IntPtr.Zero)
                MoveWindow(handle, 0, 0, panel.ClientSize.Width, panel.ClientSize.Height, true);
        }

        private static IntPtr GetHandle(IExternalForm form)
        {
            switch (form)
            {
                case null:
                    return IntPtr.Zero;
                case System.Windows.Forms.IWin32Window window:
                    return window.Handle;
                case IServerDocumentView view:
                    return view.GetHandle();
                default:
                    return IntPtr.Zero;
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr newParent);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr window, int x, int y, int width, int height, bool repaint);
    }

    public static class WinFormsExtenstions
    {
        /// <summary>
        /// Removes the message filters that DevExpress WinForms controls register with the WinForms
        /// message loop, so that they do not intercept the keys of the WPF panels of the host.
        /// </summary>
        public static void DetachDevExpressMessageFilter()
        {
            var threadContextType = typeof(System.Windows.Forms.Application).Assembly.GetType("System.Windows.Forms.Application+ThreadContext");
            var context = threadContextType?.GetMethod("FromCurrent", BindingFlags.Static | BindingFlags.NonPublic)?.Invoke(null, null);
            var filters = threadContextType?.GetField("messageFilters", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(context) as System.Collections.IList;
            if (filters == null)
                return;
            foreach (var filter in new System.Collections.ArrayList(filters))
                if (filter is System.Windows.Forms.IMessageFilter messageFilter && (filter.GetType().Namespace ?? string.Empty).StartsWith("DevExpress", StringComparison.Ordinal))
                    System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
        }
    }
}

namespace Melnotro.Dxp.Classes.Wpf.MainImageList
{
    internal class NsPlaceholder { }
}
