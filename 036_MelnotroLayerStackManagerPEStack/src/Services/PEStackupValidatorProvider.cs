/*
 * Sets up validation for PE stackups by registering, each with transient lifetime, one validator
 * for the stackup, one for the layer stack and one for the layer, all against IStackupDocument.
 * Only the layer stack validator is PE-specific; the stackup and the layer use the base
 * validators.
 */
using System.Linq.Expressions;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.Validators;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.Validation;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PEStackupValidatorProvider : ValidatorProvider
    {
        /// <summary>
        /// The container goes to the base provider before these registrations are added.
        /// </summary>
        public PEStackupValidatorProvider(IDIContainer container) : base(container)
        {
            Configure(config =>
            {
                config.RegisterType<IValidator<IStackup, IStackupDocument>, StackupValidatorBase>(LifetimePolicy.Transient);
                config.RegisterType<IValidator<ILayerStack, IStackupDocument>, PELayerStackValidator>(LifetimePolicy.Transient);
                config.RegisterType<IValidator<ILayer, IStackupDocument>, LayerValidatorBase>(LifetimePolicy.Transient);
            });
        }
    }
}
