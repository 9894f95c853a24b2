using System;
using Melnotro.Infrastructure.Components;

namespace Melnotro.ImpedanceCalculator.Components
{
    /// <summary>
    /// Identity of the impedance calculator component.
    /// </summary>
    public static class ComponentReferences
    {
        public const string ImpedanceCalculatorComponentId = "{9B1D2F4E-6C3A-4E1B-8F57-2A9C0D3E7B61}";
        public const string ImpedanceCalculatorComponentVersion = "1.0.0.0";
        public const string ImpedanceCalculatorComponentName = "Impedance Calculator";

        public static readonly ComponentReference ImpedanceCalculatorComponent = new ComponentReference(
            new ComponentId(new Guid(ImpedanceCalculatorComponentId), new Version(ImpedanceCalculatorComponentVersion)),
            ImpedanceCalculatorComponentName,
            ImpedanceCalculatorComponentName);
    }
}
