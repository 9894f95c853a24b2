namespace MELMELIA.XJEase
{
    /// <summary>
    /// An enum used to indicate what happened to starting execution of an expression/condition. I.e. whether it returned (normally),
    /// broke the chain, etc.
    /// </summary>
    public enum ExecutionTerminationMode
    {
        /// <summary>   .Net code ordinarily. </summary>
        Returned = 0,

        /// <summary>   'chain truncated'. </summary>
        BrokenChain = 1,

        /// <summary>   Errors in access to internal variables of the compiled XJEase code. </summary>
        XJEaseRuntimeError = 2,

        /// <summary>
        /// Errors in the compiler generated code that the user can not easily use as a debugging aid. Reporting an error usually
        /// will involve contacting MELMELIA to resolve them. 
        /// </summary>
        RuntimeError = 9,

        /// <summary>   A keyword that allows execution of xJEase code to be terminated. </summary>
        Exit = 16,

        /// <summary>   'aborted'. </summary>
        Aborted = 17,

        ManuallyTriggered,

        UserInputTriggered,

        // How a test function run by the applications' testing controller ended: as it returned, stopped
        // by the user, failed to start, or ended with its session or its test list.
        Normal = Returned,
        Stopped = UserInputTriggered + 1,
        Failed,
        SessionTerminated,
        TestListTerminated,
    }
}
