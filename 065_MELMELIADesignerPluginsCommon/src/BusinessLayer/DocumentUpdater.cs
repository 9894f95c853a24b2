using System;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// Simple class that responds to dispose and returns the
    /// NotificationController back to its original version of undoing.
    /// </summary>
    public class DocumentUpdater : IDisposable
    {
        /// <summary>
        /// Holds ManuallyModifying true from construction until Dispose, so it is meant for a using
        /// block.
        /// </summary>
        private readonly INotificationController m_controller;
        private bool m_disposed;

        public DocumentUpdater(INotificationController controller)
        {
            m_controller = controller;
            m_controller.ManuallyModifying = true;
        }

        /// <summary>
        /// Called on end of using scope.
        /// </summary>
        public void Dispose()
        {
            // The flag guards against a repeat Dispose clearing ManuallyModifying a second time.
            if (!m_disposed)
            {
                m_controller.ManuallyModifying = false;
            }
            m_disposed = true;
        }
    }
}
