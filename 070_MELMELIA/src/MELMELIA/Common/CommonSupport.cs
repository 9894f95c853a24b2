using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Common
{
    /// <summary>
    /// The return value is marshalled as one byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool UiThreadExceptionHandler(Exception exception);

    public delegate void OutputDestHandler(string text);

    /// <summary>
    /// Expresses the amount of debug warning information to print - Normal (standard), None (no debug warning), All (verify warnings).    
    /// </summary>
    public enum WarningState
    {
        Normal = 0,
        All = 1,
        /// <summary>
        /// None has value 2, above All, so comparing levels numerically does not order them by
        /// verbosity.
        /// </summary>
        None = 2,
        HideAll = None
    }

    /// <summary>
    /// Expresses exception handler priority
    /// </summary>
    public enum ManagedExceptionHandlerPriority
    {
        Normal = 0,
        PreCatchAll = 1,
        CatchAll = 2,
        /// <summary>Before every other handler.</summary>
        First = -1,
        /// <summary>After every other handler: the catch-all.</summary>
        Last = CatchAll
    }

    /// <summary>
    /// The message arrives as a native signed-byte pointer; the second argument is ignored.
    /// </summary>
    unsafe internal delegate void UserReportDelegate(sbyte* message, void* _);
}
