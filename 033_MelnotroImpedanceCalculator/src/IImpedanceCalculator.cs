using Melnotro.Infrastructure.Components;

namespace Melnotro.ImpedanceCalculator
{
    /// <summary>
    /// Calculates the electric parameters of a transmission line from its configuration
    /// (forward) or the geometry that gives the requested impedance (reverse).
    /// </summary>
    public interface IImpedanceCalculator
    {
        /// <summary>Fills the electric parameters from the geometry of the configuration.</summary>
        void CalculateForward(TLConfig tlconfig, TLElectricParameters electricParameters);

        /// <summary>
        /// Solves the geometry left at zero (trace width or trace-to-trace clearance) for the
        /// requested impedance, writes it to the configuration and fills the electric parameters.
        /// </summary>
        void CalculateReverse(TLConfig tlconfig, TLElectricParameters electricParameters);

        bool IsConfigSupported(TLConfig tlconfig);
    }

    /// <summary>
    /// A calculator that also builds solver projects of configurations and saves them.
    /// </summary>
    public interface IAdvancedImpedanceCalculator : IImpedanceCalculator
    {
        void AddConfig(string userProjectName, TLConfig tlconfig);
        void SaveSolution(string solutionFullPathName);
        void Cleanup();
    }

    /// <summary>
    /// The component giving the impedance calculators.
    /// </summary>
    public interface IImpedanceCalculatorComponent : IComponent
    {
        IImpedanceCalculator GetCalculator();
        IAdvancedImpedanceCalculator GetAdvancedCalculator();
    }
}
