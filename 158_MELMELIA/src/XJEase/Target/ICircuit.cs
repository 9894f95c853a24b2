using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Representation of circuit under test, including board files, device files and config
    /// </summary>
    public interface ICircuit
    {
        /// <summary>
        /// Holds the runtime circuit together with the configuration values that were chosen for
        /// it.
        /// </summary>
        RTCircuit Circuit { get; }
        CircuitConfigValues ConfigValues { get; }
    }
}
