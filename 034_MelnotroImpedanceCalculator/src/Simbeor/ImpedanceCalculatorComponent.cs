using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.ImpedanceCalculator.Simbeor.Component.Configuration;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
    /// <summary>
    ///     Main component of Simbeor impedance calculator.
    /// </summary>
    public class ImpedanceCalculatorComponent : ComponentBase<IImpedanceCalculatorComponent>, IImpedanceCalculatorComponent
    {        
        /// <summary>
        ///     Initializes a new instance of the <see cref="ImpedanceCalculatorComponent" /> class.
        /// </summary>
        /// <param name="owner">The component's owner.</param>
        /// <param name="parentContainer">DI container for the component.</param>
        /// <param name="dependencies">The components this component depends on.</param>
        public ImpedanceCalculatorComponent(IComponent owner, IDIContainer parentContainer, System.Collections.Generic.IEnumerable<IComponent> dependencies) 
            : base(owner, parentContainer, dependencies)
        {
            // Component setup has to finish before the container can resolve the calculators.
            InitializeComponent();
        }        
      
        /// <summary>
        ///     Set container bindings.
        /// </summary>
        protected override void SetupComponentContainer()
        {
            // The calculator services are registered here, so GetCalculator and
            // GetAdvancedCalculator depend on these bindings.
            Config.SetupComponentContainer(this.ComponentContainer);
        }

        /// <summary>
        /// Gets the calculator.
        /// </summary>
        /// <returns></returns>
        public IImpedanceCalculator GetCalculator()
        {
            // The instance is resolved from the component's own container on every call.
            return ComponentContainer.Resolve<IImpedanceCalculator>();
        }

        /// <summary>
        /// Gets the advanced calculator.
        /// </summary>
        /// <returns></returns>
        public IAdvancedImpedanceCalculator GetAdvancedCalculator()
        {
            return ComponentContainer.Resolve<IAdvancedImpedanceCalculator>();
        }
    }
}
