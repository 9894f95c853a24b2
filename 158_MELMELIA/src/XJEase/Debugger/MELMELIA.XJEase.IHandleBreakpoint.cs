using System.Threading;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>   Interface for a delegate to a breakpoint's processor. </summary>
    public interface IHandleBreakpoint
    {
        /// <summary>   Processes the breakpoint. </summary>
        /// <param name="runtime">          The runtime. </param>
        /// <param name="breakpoint">       The breakpoint. </param>
        /// <param name="executionComplete">True when the execution is just about to complete. </param>
        /// <param name="cancel">           The cancel. </param>
        /// <returns>   The next action. </returns>
        /// <exception cref="ExecutionCompleteException">  Thrown when execution has completed (and hence the debugger is ending). </exception>
        ProcessBreakpointResult Process(XJERuntime runtime, Breakpoint breakpoint, bool executionComplete, CancellationToken cancel);

        /// <summary>   Called to notify whether or not execution is running. </summary>
        /// <param name="running">  True if the system is running, false if not. </param>
        void RunningStatusChanged(bool running);

        /// <summary>   Gets a value indicating whether this instance is enabled. </summary>
        bool Enabled { get; }

        /// <summary>   Gets a value indicating whether this instance should break immediately after starting. </summary>
        bool BreakImmediately { get; }
    }
}
