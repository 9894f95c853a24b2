using MELMELIA.NetClasses;

namespace MELMELIA.Errors
{
    /// <summary>
    /// This class is used to record warnings of any number of <see cref="NetBase"/> classes and
    /// lets observers know when the warning has changed.
    /// </summary>
    public class WarningContainer : IErrorAndWarningObservable
    {
        private Warning m_warning;
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        /// <summary>
        /// The reported <see cref="Warning"/> value.
        /// </summary>
        public Warning Value
        {
            get => m_warning;
            set
            {
                // Setting null withdraws the current warning from every observer.
                if (value == null)
                {
                    if (m_warning != null) m_observers.RemoveWarning(m_warning);
                    m_warning = null;
                }
                else
                {
                    if (m_warning == null)
                    {
                        m_warning = value;
                        m_observers.AddWarning(value);
                    }
                    else
                    {
                        // An equal warning is not re-announced, so observers see no remove and add
                        // pair for an unchanged value.
                        if (!m_warning.Equals(value))
                        {
                            // Observers are told of removal before the new warning is stored and
                            // added, so each sees at most one current warning from this container.
                            m_observers.RemoveWarning(m_warning);
                            m_warning = value;
                            m_observers.AddWarning(m_warning);
                        }
                    }
                }
            }
        }

        public static implicit operator Warning(WarningContainer container) => container.Value;

        /// <summary>
        /// Initialises an instance of <see cref="WarningContainer"/>.
        /// </summary>
        /// <param name="w">The <see cref="Warning"/> value to initialise
        /// the instance with.</param>
        public WarningContainer(Warning w)
        {
            // Starting from null lets the setter announce the initial warning through the normal
            // path.
            m_warning = null;
            Value = w;
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // A rejected duplicate is not sent the current warning again.
            if (!m_observers.Add(observer)) return false;

            // A late observer receives the warning already held so it starts in the same state as
            // earlier ones.
            if (m_warning != null) observer.AddWarning(m_warning);
            return true;
        }
    }
}
