using System;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.Controllers
{
	/// <summary>
	/// OrCAD Capture's notifications to the assistant: its Tcl bridge (OrcadCaptureMain) calls the plug-in only to open
	/// the assistant and to read the design, never on a document, project or shutdown event, so none of these is raised.
	/// </summary>
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
	internal class OrcadCaptureNotificationController : INotificationController
	{
		public event EventHandler DocumentModified { add { } remove { } }
		public event EventHandler ProjectCompiled { add { } remove { } }
		public event EventHandler ProjectChanged { add { } remove { } }
		public event EventHandler ProjectClosed { add { } remove { } }
		public event EventHandler ShutDownStarted { add { } remove { } }
		public event EventHandler ShutDownFinished { add { } remove { } }
		public event EventHandler SheetChanging { add { } remove { } }
		public event EventHandler SheetChanged { add { } remove { } }

		public bool ManuallyCompiling { get; set; }
		public bool ManuallyModifying { get; set; }
	}
}
