/*
 * Extends the base layer-stack validation with one rule: a stack with no PE layer gets an error
 * annotation on the stack itself, added to the base results.
 */
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Implementation.Validators;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.PEStackup.Properties;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    public class PELayerStackValidator : LayerStackValidatorBase
    {
        public PELayerStackValidator(ILayerStack objectToValidate, IStackupDocument validationContext)
            : base(objectToValidate, validationContext)
        { }

        public override IValidationResult Validate()
        {
            // Starts from the base class's annotations; passes null when the base returns no
            // result.
            var result = new ValidationResult(base.Validate()?.Annotations);

            var atLeastOnePELayer = ObjectToValidate.Layers.Any(layer => layer.IsPELayer());
            // Also true for an empty layer list, so an empty stack is flagged.
            if (!atLeastOnePELayer)
            {
                result.Annotations
                    .Add(new ValidationAnnotation(ObjectToValidate, string.Empty,
                        Resources.Validation_Stack_MustBeAtLeastOnePELayer,
                        ValidationSeverity.Error));
            }

            return result;
        }
    }
}
