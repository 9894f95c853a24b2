using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Simple check class to support scenarios where observers aren't necessary
    /// Note; this class is meant for implementation inheritance only and should not be stored as an ICheck
    /// since IErrorAndWarningObservable is implemented purely to simplify derived class implementations.
    /// </summary>
    public class SimpleCheck : ICheck, IErrorAndWarningObservable
    {
        /// <summary>
        /// A null handler is allowed and makes Check succeed.
        /// </summary>
        public SimpleCheck(SimpleCheckHandler handler)
        {
            m_checkHandler = handler;
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // No error or warning to attach observers to
            return false;
        }

        /// <summary>
        /// Unlike SimpleErrorCheck, a missing handler returns true here, so an empty check passes
        /// instead of failing.
        /// </summary>
        public bool Check()
        {
            return m_checkHandler != null ? m_checkHandler() : true;
        }

        /// <summary>
        /// Nothing is held between checks, so clearing has no effect.
        /// </summary>
        public void ClearCheck()
        {
        }

        // Storage and maintenance of the handler
        protected SimpleCheckHandler m_checkHandler;
    }
}
