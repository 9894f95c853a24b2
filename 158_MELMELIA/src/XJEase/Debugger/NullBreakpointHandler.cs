using System.Threading;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>
    /// Implements <see cref="IHandleBreakpoint"/> to allow debugging to not be enabled.
    /// </summary>
    internal class NullBreakpointHandler : IHandleBreakpoint
    {
        /// <summary>
        /// Whether debugging is enabled or not.
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Never breaks immediately.
        /// </summary>
        public bool BreakImmediately => false;

        /// <summary>
        /// Constructs a <see cref="NullBreakpointHandler"/> object.
        /// </summary>
        /// <param name="enabled">Whether debugging is enabled.</param>
        public NullBreakpointHandler(bool enabled = false)
        {
            Enabled = enabled;
        }

        /// <summary>
        /// Performs no action, always returns <see cref="BreakpointNextAction.Run"/>.
        /// </summary>
        public ProcessBreakpointResult Process(XJERuntime runtime, Breakpoint breakpoint, bool executionComplete,
            CancellationToken cancel)
        {
            // Execution always continues, so breakpoints are never honoured here.
            return new ProcessBreakpointResult(BreakpointNextAction.Run);
        }

        /// <summary>
        /// Performs no action.
        /// </summary>
        public void RunningStatusChanged(bool running)
        {
        }
    }
}
