/*
 * Three abort states: none, user-initiated, or raised by code.
 */
namespace MELMELIA.XJEase.Debugger
{
    internal enum AbortState
    {
        None,
        UserAbort,
        CodeAbort
    }
}
