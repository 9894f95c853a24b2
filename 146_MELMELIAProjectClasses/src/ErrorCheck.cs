using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Trivial base class to provide common interface implementations and functionality for all checks that support observers to watch its Error
    /// </summary>
    public abstract class ErrorCheck : ICheck, IErrorAndWarningObservable
    {
        /// <summary>
        /// Contains common check functionality, common function implementations for ICheck and IErrorAndWarningObservable.
        /// ICheck.Check needs to be implemented by derived classes
        /// </summary>
        protected ErrorContainer m_error = new ErrorContainer(null);

        /// <summary>
        /// Reading returns the container itself, relying on its conversion to Error; setting writes
        /// through the container so attached observers see the change.
        /// </summary>
        public Error Error
        {
            get { return m_error; }
            set { m_error.Value = value; }
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_error.Attach(observer);
        }

        /// <summary>
        /// Clearing sets the error to null through the container, which keeps observers informed
        /// rather than leaving a stale error.
        /// </summary>
        public void ClearCheck()
        {
            Error = null;
        }

        public abstract bool Check();
    }

    /// <summary>
    /// Simple check class to aid in checking a particular error that is the default/base implementation or does not contain additional arguments. This type of check should only really be used for simple text based checks.
    /// Provides a mechanism to register a check handler simply via a method that takes no arguments and returns bool
    /// </summary>
    public class SimpleErrorCheck : ErrorCheck
    {
        public SimpleErrorCheck(SimpleErrorCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        public SimpleErrorCheck()
        {
        }

        /// <summary>
        /// Without a handler the check reports false, so a check built with the parameterless
        /// constructor never raises its error.
        /// </summary>
        public override bool Check()
        {
            return m_checkHandler != null ? m_checkHandler() : false;
        }

        // Storage and maintenance of the handler
        protected SimpleErrorCheckHandler m_checkHandler;
    }

    /// <summary>
    /// Check class for identifying a failure to resolve a connector. This class differs from base behaviour as it provides the resolve context to the check handler.
    /// </summary>
    public class ConnectionErrorCheck : ErrorCheck
    {
        public ConnectionErrorCheck(ConnectionErrorCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        /// <summary>
        /// The context is stored and only used at the next Check, so this must be called first or
        /// the handler receives null or a stale context.
        /// </summary>
        public void SetCheckProperties(ConnectorResolveContext context)
        {
            m_context = context;
        }

        /// <summary>
        /// A missing handler yields false, the same as a check that found nothing wrong.
        /// </summary>
        public override bool Check()
        {
            return m_checkHandler != null ? m_checkHandler(m_context) : false;
        }

        // Storage and maintenance of the handler
        protected ConnectionErrorCheckHandler m_checkHandler;
        // Store the resolve context so the handler can be called correctly
        ConnectorResolveContext m_context;
    }

    /// <summary>
    /// Check class for verifying activated constant pins. This class differs from base behaviour as it provides the project to the check for updating constant pin values.
    /// </summary>
    public class ConstantPinErrorCheck : ErrorCheck
    {
        public ConstantPinErrorCheck(ConstantPinErrorCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        public ConstantPinErrorCheck()
        {
        }

        /// <summary>
        /// The project is held until Check runs; without this call the handler is passed null.
        /// </summary>
        public void SetCheckProperties(Project project)
        {
            m_project = project;
        }

        public override bool Check()
        {
            return m_checkHandler != null ? m_checkHandler(m_project) : false;
        }

        // Storage and maintenance of the handler
        protected ConstantPinErrorCheckHandler m_checkHandler;
        // Store the project so the handler can be called correctly
        Project m_project;
    }
}
