using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Object to keep a list of warnings and uncategorised devices.
    ///
    /// Potentially useful for stand-alone applications such as the MELMELIA Security Library.
    /// </summary>
    public class Tracker : ITracker, IErrorAndWarningObserver
    {
        private readonly List<UncategorisedDevice> m_devices = new List<UncategorisedDevice>();
        private readonly List<Error> m_errors = new List<Error>();
        private readonly List<Warning> m_warnings = new List<Warning>();


        /// <summary>
        /// Initialises an instance of <see cref="Tracker"/>.
        /// </summary>
        public Tracker()
        {
        }

        /// <summary>
        /// Initialises and instance of <see cref="Tracker"/> and register its <see cref="IErrorAndWarningObserver"/> callbacks against <paramref name="observable"/>.
        /// </summary>
        public Tracker(IErrorAndWarningObservable observable)
            : this()
        {
            observable.Attach(this);
        }

        /// <summary>
        /// The placeholder device for too many devices has no component and is skipped here.
        /// </summary>
        public bool HasJtagAccessibleUncategorisedDevices => m_devices.Any(d => d.Component != null && (d.Component.IsExternallyAccessible || d.Component.IsJtagAccessible));

        public IReadOnlyList<UncategorisedDevice> Devices => m_devices.AsReadOnly();

        /// <summary>
        /// Gets a read-only list of errors.
        /// </summary>
        public IReadOnlyList<Error> Errors => m_errors.AsReadOnly();

        /// <summary>
        /// Gets a read-only list of warnings.
        /// </summary>
        public IReadOnlyList<Warning> Warnings => m_warnings.AsReadOnly();

        /// <summary>
        /// Clears all errors and warnings.
        /// </summary>
        public void Clear()
        {
            m_devices.Clear();
            m_errors.Clear();
            m_warnings.Clear();
        }

        /// <summary>
        /// Pushes a new error.
        /// </summary>
        /// <param name="error">The error to try to add.</param>
        public void AddError(Error error)
        {
            // Duplicates are kept; Remove takes out only the first equal entry, so each add needs
            // its own remove.
            m_errors.Add(error);
        }

        /// <summary>
        /// Pushes a new warning.
        /// </summary>
        /// <param name="warning">The warning to try to add.</param>
        public void AddWarning(Warning warning)
        {
            m_warnings.Add(warning);
        }

        public void RemoveError(Error error)
        {
            m_errors.Remove(error);
        }

        public void RemoveWarning(Warning warning)
        {
            m_warnings.Remove(warning);
        }

        public void AddUncategorisedDevice(UncategorisedDevice comp)
        {
            // Devices compare by component, so removal takes out the first entry with the same
            // component.
            m_devices.Add(comp);
        }

        public void RemoveUncategorisedDevice(UncategorisedDevice comp)
        {
            m_devices.Remove(comp);
        }
    }
}
