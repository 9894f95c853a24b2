/*
 * Bundles the breakpoint collection with the handler that processes hits. The default constructor
 * uses an empty collection and a NullBreakpointHandler built disabled, so Enabled starts false.
 */
using System.Collections.Concurrent;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    public class DebuggingConfig
    {
        public readonly BreakpointCollection Breakpoints;
        public readonly IHandleBreakpoint Handler;

        // Whether or not debugging is currently enabled.
        public bool Enabled => Handler.Enabled;
        
        public DebuggingConfig() : this(new BreakpointCollection(), new NullBreakpointHandler())
        {
        }

        public DebuggingConfig(BreakpointCollection breakpoints, IHandleBreakpoint handler)
        {
            Breakpoints = breakpoints;
            Handler = handler;
        }
    }
}
