/*
 * A disposable log object with the standard dispose pattern. Dispose(true) calls ReleaseResources,
 * and then finalization is suppressed.
 */
using System;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    // Log class which is supplied to the XJLink & XJLink2 classes.
    public class XJLinkMgrLog : IXJLinkMgrLog, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // ReleaseResources is reached only on explicit disposal, never from the false path.
            if (disposing)
            {
                ReleaseResources();
            }
        }
    }
}
