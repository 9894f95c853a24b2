using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    internal sealed partial class _ZDG_DEAppEvents_EventProvider
    {
        /// <summary>Called by Dispose: unadvises every sink still connected and releases the connection point.</summary>
        private void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ZDG_DEAppEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    if (Marshal.IsComObject(m_ConnectionPoint))
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _ZDG_LibAppEvents_EventProvider
    {
        /// <summary>Called by Dispose: unadvises every sink still connected and releases the connection point.</summary>
        private void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ZDG_LibAppEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    if (Marshal.IsComObject(m_ConnectionPoint))
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
