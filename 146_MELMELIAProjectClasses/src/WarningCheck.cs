using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Trivial base class to provide common interface implementations and functionality for all checks that support observers to watch its Warning
    /// </summary>
    public abstract class WarningCheck : ICheck, IErrorAndWarningObservable
    {
        /// <summary>
        /// Contains common check functionality, common function implementations for ICheck and IErrorAndWarningObservable.
        /// ICheck.Check needs to be implemented by derived classes
        /// </summary>
        protected WarningContainer m_warning = new WarningContainer(null);

        /// <summary>
        /// The getter returns the container, relying on its conversion to Warning; the setter
        /// writes through it so observers are notified.
        /// </summary>
        public Warning Warning
        {
            get { return m_warning; }
            set { m_warning.Value = value; }
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // Observers attach to the one container created with the check, so they keep receiving
            // changes for the check's whole lifetime.
            return m_warning.Attach(observer);
        }

        /// <summary>
        /// Clearing assigns null through the container so observers see the warning removed.
        /// </summary>
        public void ClearCheck()
        {
            Warning = null;
        }

        public abstract bool Check();
    }
}
