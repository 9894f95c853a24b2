// The other half of DxDesignerNotificationController: subscribes the application's events (for the controller's whole life).
namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers
{
	partial class DxDesignerNotificationController
	{
		public DxDesignerNotificationController(ViewDraw.IVdApp viewDrawApp)
		{
			m_vdAppEvents = (ViewDraw.IVdAppEvents_Event)viewDrawApp;
			m_vdAppEvents.DocumentModified += m_viewDrawApp_DocumentModified;
			m_vdAppEvents.ProjectChanged += m_viewDrawApp_ProjectChanged;
			m_vdAppEvents.ProjectClosed += m_viewDrawApp_ProjectClosed;
			m_vdAppEvents.Shutdown += m_viewDrawApp_Shutdown;
		}
	}
}
