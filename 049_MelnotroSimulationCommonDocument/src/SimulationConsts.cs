/*
 * Holds a shared string constant naming the mixed simulation extension.
 */
namespace Melnotro.Simulation.Common.DocumentViews
{
    public class SimulationConsts
    {
        public const string MixedSimExtensionName = "Mixed Simulation";
    }
}
