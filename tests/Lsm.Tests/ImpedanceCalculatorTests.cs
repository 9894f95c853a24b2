using System;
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
        public void CalculatorOfTheComponentNeedsTheNativeSolver()
        {
            var provider = new ComponentProvider();
            provider.AddFromAssembly(typeof(Melnotro.ImpedanceCalculator.Simbeor.ImpedanceCalculatorComponent).Assembly);
            var container = new UnityContainerAdapter();
            var loader = new ComponentLoader(provider, container);
            container.Configure(config => config.RegisterInstance<IComponentLoader>(loader));

            var component = loader.GetComponent<IImpedanceCalculatorComponent>(new Guid(ComponentReferences.ImpedanceCalculatorComponentId));

            Assert.NotNull(component);
            // The calculator opens a session of the native field solver when it is created; the solver is not installed.
            var error = Assert.Throws<DllNotFoundException>(() => component.GetCalculator());
            Assert.Contains("simbeor_zcalc", error.Message);
            Assert.Throws<DllNotFoundException>(() => component.GetAdvancedCalculator());
        }
    }
}
