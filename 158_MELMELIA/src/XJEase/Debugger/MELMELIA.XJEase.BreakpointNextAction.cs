/*
 * Actions a debugger can take after a breakpoint; each member except None carries an OutputFormat
 * attribute holding readable text for it.
 */
using MELMELIA.Common;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>   Next action from a breakpoint. </summary>
    public enum BreakpointNextAction
    {
        None,
        [OutputFormat("Run")]
        Run,
        [OutputFormat("Stop")]
        Stop,
        [OutputFormat("Step Over")]
        StepOver,
        [OutputFormat("Step Into")]
        StepInto,
        [OutputFormat("Step Out")]
        StepOut,
        [OutputFormat("Run to Cursor")]
        RunToCursor
    }
}
