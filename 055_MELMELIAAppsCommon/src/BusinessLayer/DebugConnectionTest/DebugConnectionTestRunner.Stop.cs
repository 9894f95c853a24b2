namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
    public partial class DebugConnectionTestRunner
    {
        /// <summary>
        /// Stops the run: board initialisation is aborted, a test not yet started is skipped and a
        /// running net test is stopped; the link is freed as each of them ends.
        /// </summary>
        public void Stop()
        {
            m_stopFlag = true;
            if (m_initialising)
                m_boardInitController.Stop();
            m_netTest?.Stop();
        }
    }
}
