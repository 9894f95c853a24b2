using System.Collections.ObjectModel;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>
    /// A place in the XJEase source where execution pauses (or, as a run-to-cursor target, stops).
    /// </summary>
    public class Breakpoint
    {
        public Breakpoint(FileLocation location)
        {
            Location = location;
        }

        public FileLocation Location { get; }

        public override string ToString() => Location.ToString();
    }

    /// <summary>
    /// The breakpoints set for a run.
    /// </summary>
    public class BreakpointCollection : Collection<Breakpoint>
    {
    }

    /// <summary>
    /// A frame of the XJEase call stack of a paused run.
    /// </summary>
    public class CallStackFrame
    {
        public CallStackFrame(FileLocation location)
        {
            Location = location;
        }

        public FileLocation Location { get; }

        public override string ToString() => Location.ToString();
    }
}
