/*
 * Supplies the host-specific parts of project handling on top of ProjectControllerBase. The
 * project file path is read from the host application. Host project-closed and project-changed
 * notifications are routed into the base class's ProjectClosing and ProjectActivating. Netlist
 * settings are reported as not required.
 */
using Autofac;
using System;
using MELMELIA.AppsCommon;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
	class DxDesignerProjectController : ProjectControllerBase
	{
		private readonly INotificationController m_notifications;
		private readonly ViewDraw.IVdApp m_viewDrawApp;

		public DxDesignerProjectController(
			ProjectScopeManager projectScopeManager,
			IProjectOpener projectOpener,
			IProjectSaveManager projectSaver,
			IDesignerMessages messages,
			INotificationController notifications,
			INetlistBuilder netlistBuilder,
			ViewDraw.IVdApp viewDrawApp)
			: base(
				  projectScopeManager,
				  projectOpener,
				  projectSaver,
				  messages,
				  netlistBuilder)
		{
			m_notifications = notifications;
			m_viewDrawApp = viewDrawApp;

			// Subscribed in the constructor, so the handlers stay attached for the whole life of
			// this application-scoped single instance.
			m_notifications.ProjectClosed += ProjectClosing;
			m_notifications.ProjectChanged += ProjectActivating;
		}

		public override bool RequireNetlistSettings => false;

		public override string DesignerProjectFullPath
		{
			get
			{
				var projPath = m_viewDrawApp.GetProjectData().GetProjectFilePath();
				// A null or empty path means no project is open in the host, and this is reported
				// as a DesignerPluginException.
				if (string.IsNullOrEmpty(projPath))
				{
					throw new DesignerPluginException("No schematic project found.");
				}

				return projPath;
			}
		}

		public override void OpenMelmeliaProject(IProgress<Progress> progress)
		{
			try
			{
				base.OpenMelmeliaProject(progress);
			}
			catch (System.UnauthorizedAccessException e)
			{
				// Access failures are rethrown as DesignerPluginException, with a read-only hint
				// added to the original message.
				throw new DesignerPluginException(e.Message + " This may be caused by the project being in read-only mode.");
			}
		}
	}
}
