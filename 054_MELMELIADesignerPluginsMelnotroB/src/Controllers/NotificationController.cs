/*
 * Turns host notifications into the shared controller events. The notification type string selects
 * a handler, and within document and view notifications the numeric code selects which event is
 * raised. Unknown types and codes are ignored. Compile notifications are suppressed while
 * ManuallyCompiling is true, so compiles started by the project controller don't re-trigger its
 * compile handler. View closing raises ShutDownStarted, and the shutdown type raises
 * ShutDownFinished. Several declared events are never raised here.
 */
using Autofac.Features.AttributeFilters;
using System;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
    class NotificationController : Common.BusinessLayer.Controllers.INotificationController
    {
        const int DocumentCompiled = 6;
        const int DocumentFocused = 15;
        const int DocumentClosed = 18;
        const int ViewClosed = 7;

        public event EventHandler DocumentModified;
        public event EventHandler SheetChanging;
        public event EventHandler SheetChanged;
        public event EventHandler ProjectCompiled;
        public event EventHandler ProjectChanged;
        public event EventHandler ProjectClosed;
        public event EventHandler ShutDownStarted;
        public event EventHandler ShutDownFinished;

        public bool ManuallyCompiling { get; set; }
        public bool ManuallyModifying { get; set; }

        public void ReceiveNotification(DXP.INotification notification)
        {
            // Matching is by exact string, so any other type is silently ignored.
            switch (notification.GetNotificationType())
            {
                case "melnotro.dxp.document":
                    HandleDocumentNotification(notification);
                    break;
                case "melnotro.dxp.view":
                    HandleViewNotification(notification);
                    break;
                case "melnotro.dxp.shutdown":
                    HandleShutDown();
                    break;
            }
        }

        void HandleDocumentNotification(DXP.INotification notification)
        {
            switch (notification.GetNotificationCode())
            {
                case DocumentCompiled:
                    // This flag is set by the project controller around its own DM_Compile calls.
                    if (!ManuallyCompiling)
                    {
                        ProjectCompiled?.Invoke(this, EventArgs.Empty);
                    }
                    break;
                case DocumentFocused:
                    ProjectChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case DocumentClosed:
                    ProjectClosed?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        void HandleViewNotification(DXP.INotification notification)
        {
            switch (notification.GetNotificationCode())
            {
                case ViewClosed:
                    ShutDownStarted?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        void HandleShutDown()
        {
            ShutDownFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
