using System;
using Melnotro.Data.Dimensional;
using Melnotro.ImpedanceCalculator;
using Melnotro.ImpedanceCalculator.Components;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Xunit;

namespace Lsm.Tests
{
    public class ImpedanceCalculatorTests
    {
        [Fact]
        public void CalculatorOfTheComponentGivesTheImpedanceOfAMicrostrip()
        {
            var provider = new ComponentProvider();
            provider.AddFromAssembly(typeof(Melnotro.ImpedanceCalculator.Simbeor.ImpedanceCalculatorComponent).Assembly);
            var container = new UnityContainerAdapter();
            var loader = new ComponentLoader(provider, container);
            container.Configure(config => config.RegisterInstance<IComponentLoader>(loader));
            var calculator = loader.GetComponent<IImpedanceCalculatorComponent>(new Guid(ComponentReferences.ImpedanceCalculatorComponentId)).GetCalculator();

            // 3 mm trace of 35 um copper on 1.6 mm FR-4 (Er 4.4) over a plane: about 50 ohm by the closed-form formulas.
            var trace = new TLConductor { Name = "Top", Thickness = new LengthValue(0.035, LengthUnit.Millimeter) };
            var plane = new TLConductor { Name = "GND", Thickness = new LengthValue(0.035, LengthUnit.Millimeter), PressOrientation = TLConductor.Orientation.Below };
            var core = new TLDielectric { Name = "Core", Thickness = new LengthValue(1.6, LengthUnit.Millimeter), DielectricConstant = 4.4, DielectricLoss = 0.02, Frequency = 1 };
            var config = new TLConfig
            {
                LayerStack = new TLLayer[] { trace, core, plane },
                BottomRef = plane,
                SignalTraces = new[] { new TLSignalTrace { Conductor = trace, BaseWidth = new LengthValue(3, LengthUnit.Millimeter) } }
            };
            var parameters = new TLElectricParameters();

            calculator.CalculateForward(config, parameters);

            Assert.InRange(parameters.Z.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value, 48, 52);
            Assert.InRange(parameters.TP.Value.ConvertTo(PropagationDelayUnit.Nanosecond).Value, 5.8, 6.3); // ns per meter, Er eff about 3.3
        }
    }
}
