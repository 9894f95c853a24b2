namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A warning class to identify problems that could occur with observables within Device/Component instances, where it doesn't make sense to flag
    /// them as full errors as they might exist harmlessly for a long time. (e.g. a scan string exceeding the scan size sounds like an error, but
    /// in reality, this is a very reliable way to work through a problem before shrinking the scan data)
    /// </summary>
    public class DeviceWarningCheck : WarningCheck
    {
        /// <summary>
        /// Handlers take no arguments, so any device state they test must be captured when the
        /// delegate is created.
        /// </summary>
        public delegate bool DeviceWarningCheckHandler();

        public DeviceWarningCheck(DeviceWarningCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        /// <summary>
        /// A null handler gives false, meaning no warning.
        /// </summary>
        public override bool Check()
        {
            return m_checkHandler != null && m_checkHandler();
        }

        protected readonly DeviceWarningCheckHandler m_checkHandler;
    }
}
