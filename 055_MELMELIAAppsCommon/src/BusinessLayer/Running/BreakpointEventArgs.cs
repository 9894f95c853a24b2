using System;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>The breakpoint at which a running function paused.</summary>
    public class BreakpointEventArgs : EventArgs
    {
        public Breakpoint Breakpoint { get; }

        public BreakpointEventArgs(Breakpoint breakpoint)
        {
            Breakpoint = breakpoint;
        }
    }
}
