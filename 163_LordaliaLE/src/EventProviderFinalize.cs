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

namespace Lordalia.LE
{
    internal sealed partial class _ZDG_DEAppEvents_EventProvider
    {
        // The events of _ZDG_DEAppEvents_Event, on the add_/remove_ accessors above.
        event _ZDG_DEAppEvents_MDIChildActivateEventHandler _ZDG_DEAppEvents_Event.MDIChildActivate { add => add_MDIChildActivate(value); remove => remove_MDIChildActivate(value); }
        event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler _ZDG_DEAppEvents_Event.MDIChildDeactivate { add => add_MDIChildDeactivate(value); remove => remove_MDIChildDeactivate(value); }
        event _ZDG_DEAppEvents_DesignOpenEventHandler _ZDG_DEAppEvents_Event.DesignOpen { add => add_DesignOpen(value); remove => remove_DesignOpen(value); }
        event _ZDG_DEAppEvents_DesignCloseEventHandler _ZDG_DEAppEvents_Event.DesignClose { add => add_DesignClose(value); remove => remove_DesignClose(value); }
    }
}
