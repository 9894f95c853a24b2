// The other half of LordaliaNotificationController: subscribes the design editor's events and drops them again.
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.Controllers
{
    internal partial class LordaliaNotificationController
    {
        public LordaliaNotificationController(IZDG_DEApplication zdgApp)
        {
            m_zdgEvents = (_ZDG_DEAppEvents_Event)zdgApp;
            m_zdgEvents.MDIChildActivate += m_zdgEvents_MDIChildActivate;
            m_zdgEvents.MDIChildDeactivate += m_zdgEvents_MDIChildDeactivate;
            m_zdgEvents.DesignOpen += m_zdgEvents_DesignOpen;
            m_zdgEvents.DesignClose += m_zdgEvents_DesignClose;
        }

        public void Dispose()
        {
            m_zdgEvents.MDIChildActivate -= m_zdgEvents_MDIChildActivate;
            m_zdgEvents.MDIChildDeactivate -= m_zdgEvents_MDIChildDeactivate;
            m_zdgEvents.DesignOpen -= m_zdgEvents_DesignOpen;
            m_zdgEvents.DesignClose -= m_zdgEvents_DesignClose;
        }
    }
}
