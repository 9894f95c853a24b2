namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public partial class DebugConnectionTestController
    {
        /// <summary>
        /// Stops the run: board initialisation is aborted and a running net test is stopped; the link
        /// is freed as each of them ends.
        /// </summary>
        public void Stop()
        {
            if (m_initialising)
                m_boardInitController.Stop();
            m_netTest?.Stop();
        }
    }
}
