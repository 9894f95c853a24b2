/*
 * Gives ProjectControllerBase what it needs for Lordalia: the design file path of the open design,
 * a flag saying netlist settings are not required, and links from the notification controller's
 * project events to the base class's ProjectClosing and ProjectActivating handlers. One instance
 * exists per application scope.
 */
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Application)]
    internal class LordaliaProjectController : ProjectControllerBase
    {
        private readonly INotificationController m_notifications;
        private readonly IZDG_DEApplication m_zdgApp;

        public override bool RequireNetlistSettings => false;

        public override string DesignerProjectFullPath
        {
            get
            {
                // Callers get either a non-empty path or a DesignerPluginException, never null or
                // an empty string.
                if (m_zdgApp.Design == null || string.IsNullOrEmpty(m_zdgApp.Design.DesignFilePath))
                {
                    throw new DesignerPluginException("No schematic project found.");
                }

                return m_zdgApp.Design.DesignFilePath;
            }
        }

        public LordaliaProjectController(ProjectScopeManager projectScopeManager, IProjectOpener projectOpener, IProjectSaveManager projectSaver,
                                           IDesignerMessages messages, INotificationController notifications, INetlistBuilder netlistBuilder, 
                                           IZDG_DEApplication zdgApp) 
                                           : base(projectScopeManager, projectOpener, projectSaver, messages, netlistBuilder)
        {
            m_notifications = notifications;
            m_zdgApp = zdgApp;

            // Held for the controller's lifetime: closing a design runs ProjectClosing, and
            // opening one runs ProjectActivating through ProjectChanged.
            m_notifications.ProjectClosed += ProjectClosing;
            m_notifications.ProjectChanged += ProjectActivating;
        }
    }
}
