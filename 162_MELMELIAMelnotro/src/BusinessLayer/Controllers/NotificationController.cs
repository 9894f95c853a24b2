/*
 * Routes host notifications to parameterless .NET events, first by the exact notification type
 * string and then by an integer code. Document codes 6, 15 and 18 raise DocumentCompiled,
 * ProjectActivating and ProjectClosing. View code 7 raises ShutDownStarted, and the shutdown type
 * raises MelnotroShutDown. Other types and codes are dropped without error. The class is
 * registered for the application lifetime scope, so subscribers and the ManuallyCompiling flag
 * carry over from one notification to the next.
 */
using System;
using DXP;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.BusinessLayer.Controllers
{
    using INotification = RT_ClientServerInterface.INotification;
    /// <summary>
    /// Responsible for receiving system notifications.
    /// </summary>
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Application)]
    internal class NotificationController
    {
        private const int DocumentCompiledCode = 6;
        private const int DocumentActivatedCode = 15;
        private const int DocumentClosedCode = 18;
        private const int ViewPresentingPrimaryDocumentCode = 7;

        public event EventHandler DocumentCompiled;
        public event EventHandler ProjectActivating;
        public event EventHandler ProjectClosing;
        public event EventHandler ShutDownStarted;
        public event EventHandler MelnotroShutDown;
        
        /// <summary>
        /// Other code sets this public field. While it is true, code 6 raises nothing, so it has to
        /// go back to false or later compile notifications stay silent.
        /// </summary>
        public bool ManuallyCompiling;
        
        public void ReceiveNotification(INotification notification)
        {
            // Types are compared as exact, case-sensitive strings. Any type not listed here falls
            // out of the switch and raises no event.
            switch (notification.GetNotificationType())
            {
                case "melnotro.dxp.document":
                    HandleDocumentNotification(notification);
                    break;

                case "melnotro.dxp.view":
                    HandleViewNotification(notification);
                    break;

                case "melnotro.dxp.message":
                    HandleMessagesNotification(notification);
                    break;

                case "melnotro.dxp.shutdown":
                    HandleShutDown();
                    break;
            }
        }

        private void HandleDocumentNotification(INotification notification)
        {
            // Codes other than 6, 15 and 18 are ignored.
            switch (notification.GetNotificationCode())
            {
                case DocumentCompiledCode:
                    // Notifications raised while compiling manually are ignored
                    if (DocumentCompiled != null && !ManuallyCompiling)
                    {
                        DocumentCompiled(this, EventArgs.Empty);
                    }
                    break;

                case DocumentActivatedCode:
                    // With no subscriber attached the notification is dropped. Otherwise the
                    // handlers run synchronously on the thread that delivered it.
                    if (ProjectActivating != null)
                    {
                        ProjectActivating(this, EventArgs.Empty);
                    }
                    break;

                case DocumentClosedCode:
                    if (ProjectClosing != null)
                    {
                        ProjectClosing(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        private void HandleViewNotification(INotification notification)
        {
            // Code 7 is the only view code acted on.
            if (notification.GetNotificationCode() == ViewPresentingPrimaryDocumentCode)
            {
                if (ShutDownStarted != null)
                {
                    ShutDownStarted(this, EventArgs.Empty);
                }
            }
        }

        private void HandleShutDown()
        {
            if (MelnotroShutDown != null)
            {
                MelnotroShutDown(this, EventArgs.Empty);
            }
        }

        private void HandleMessagesNotification(INotification notification)
        {
        }
    }
}
