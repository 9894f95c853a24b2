/*
 * Turns host application callbacks into the plugin's own parameterless EventHandler events, so
 * other controllers subscribe here rather than to the COM event interface held in m_vdAppEvents.
 * ManuallyModifying lets code that edits the document itself suppress the DocumentModified events
 * that result.
 */
using Autofac;
using System;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
	partial class DxDesignerNotificationController : INotificationController
	{
		private readonly ViewDraw.IVdAppEvents_Event m_vdAppEvents;

		public event EventHandler ProjectCompiled;
		public event EventHandler SheetChanging;
		public event EventHandler SheetChanged;
		public event EventHandler DocumentModified;
		public event EventHandler ProjectChanged;
		public event EventHandler ProjectClosed;
		public event EventHandler ShutDownStarted;
		public event EventHandler ShutDownFinished;

		public bool ManuallyCompiling { get; set; }
		public bool ManuallyModifying { get; set; }

		#region Event Handlers
		private void m_viewDrawApp_DocumentModified()
		{
			if (!ManuallyModifying)
			{
				DocumentModified?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The host's project data argument is not passed on; listeners receive only
		/// EventArgs.Empty.
		/// </summary>
		private void m_viewDrawApp_ProjectChanged(ViewDraw.IProjectData ProjectData)
		{
			ProjectChanged?.Invoke(this, EventArgs.Empty);
		}

		private void m_viewDrawApp_ProjectClosed()
		{
			ProjectClosed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// One host callback raises both shutdown events back to back, Started before Finished.
		/// </summary>
		private void m_viewDrawApp_Shutdown()
		{
			ShutDownStarted?.Invoke(this, EventArgs.Empty);
			ShutDownFinished?.Invoke(this, EventArgs.Empty);
		}
		#endregion
	}
}
