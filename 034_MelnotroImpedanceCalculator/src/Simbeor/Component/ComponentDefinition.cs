using Melnotro.ImpedanceCalculator.Components;

// Lets the component loader find the impedance calculator component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.ImpedanceCalculatorComponentId, typeof(Melnotro.ImpedanceCalculator.Simbeor.ImpedanceCalculatorComponent), Name = ComponentReferences.ImpedanceCalculatorComponentName)]
