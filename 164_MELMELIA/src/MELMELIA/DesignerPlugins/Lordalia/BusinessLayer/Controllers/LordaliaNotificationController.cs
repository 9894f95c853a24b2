/*
 * Republishes Lordalia application events as the plugin's INotificationController events.
 * Activating an MDI child raises SheetChanged, deactivating one raises SheetChanging, and opening
 * or closing a design raises ProjectChanged or ProjectClosed. Each handler raises its event only
 * when a subscriber is attached.
 */
using System;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Application)]
    internal partial class LordaliaNotificationController : INotificationController, IDisposable
    {
        private readonly _ZDG_DEAppEvents_Event m_zdgEvents;

        public bool ManuallyCompiling { get; set; }
        public bool ManuallyModifying { get; set; }

        public event EventHandler DocumentModified;
        public event EventHandler ProjectCompiled;
        public event EventHandler ShutDownStarted;
        public event EventHandler ShutDownFinished;
        public event EventHandler SheetChanging;
        public event EventHandler SheetChanged;
        public event EventHandler ProjectChanged;
        public event EventHandler ProjectClosed;


        /// <summary>
        /// LordaliaNetColouringController responds to this by finding the newly active sheet and
        /// colouring it.
        /// </summary>
        void m_zdgEvents_MDIChildActivate()
        {
            SheetChanged?.Invoke(this, EventArgs.Empty);
        }
        
        void m_zdgEvents_MDIChildDeactivate()
        {
            SheetChanging?.Invoke(this, EventArgs.Empty);
        }

        void m_zdgEvents_DesignOpen()
        {
            ProjectChanged?.Invoke(this, EventArgs.Empty);
        }

        void m_zdgEvents_DesignClose()
        {
            ProjectClosed?.Invoke(this, EventArgs.Empty);
        }

    }
}
