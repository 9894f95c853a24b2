/*
 * Maps each stack-up element type to its base validator in a validator provider built on the given
 * DI container. Validators are keyed by IValidator of the element type and IStackupDocument. The
 * keys cover stackups, layer stacks, layers, via spans, drill spans, impedance profiles and
 * transmission lines, each paired with its base validator class.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Implementation.Validators;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardStackupValidatorProvider : ValidatorProvider
    {
        public StandardStackupValidatorProvider(IDIContainer container)
            : base(container)
        {
            // The registrations run in the constructor, so they exist before any validator is
            // requested from this provider.
            Configure(config =>
            {
                config.RegisterType<IValidator<IStackup, IStackupDocument>, StackupValidatorBase>();
                config.RegisterType<IValidator<ILayerStack, IStackupDocument>, LayerStackValidatorBase>();
                config.RegisterType<IValidator<ILayer, IStackupDocument>, LayerValidatorBase>();
                config.RegisterType<IValidator<IViaSpan, IStackupDocument>, ViaSpanValidatorBase>();
                config.RegisterType<IValidator<IDrillSpan, IStackupDocument>, DrillSpanValidatorBase>();
                config.RegisterType<IValidator<IImpedanceProfile, IStackupDocument>, ImpedanceProfileValidatorBase>();
                config.RegisterType<IValidator<ITransmissionLine, IStackupDocument>, TransmissionLineValidatorBase>();
            });
        }
    }
}
