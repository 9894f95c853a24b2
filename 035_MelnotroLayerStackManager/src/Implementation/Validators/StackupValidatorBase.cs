/*
 * Validates a stackup by giving each child item to a validator from the document's validator
 * provider and merging each returned result into one. Children are visited by kind in a fixed
 * order: stacks, impedance profiles, transmission lines, then branches, so their annotations
 * appear in that order. The stackup adds no checks of its own, and the same document is passed as
 * the context to every child validator.
 */
namespace Melnotro.LayerStackManager.Implementation.Validators
{
    using Infrastructure.Validation;

    public class StackupValidatorBase : ValidatorBase<IStackup, IStackupDocument>
    {
        public StackupValidatorBase(IStackup objectToValidate, IStackupDocument validationContext) : base(objectToValidate, validationContext)
        {
        }

        /// <summary>
        /// Null when the context does not implement the internal document interface;
        /// ValidatorProvider is then null as well.
        /// </summary>
        protected Services.IStackupDocumentInternal Document => ValidationContext as Services.IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            var validationResult = new ValidationResult();

            ValidateStacks(validationResult);
            ValidateImpedanceProfiles(validationResult);
            ValidateTransmissionLines(validationResult);
            ValidateBranches(validationResult);

            return validationResult;
        }

        private void ValidateBranches(ValidationResult validationResult)
        {
            foreach (var childItem in ObjectToValidate.Branches)
            {
                // Branches are validated last, after every other kind of child has been merged.
                var result = ValidatorProvider.GetValidatorFor<IBranch, IStackupDocument>(childItem, ValidationContext)?.Validate();
                if (result != null)
                {
                    validationResult.Merge(result);
                }
            }
        }

        private void ValidateStacks(ValidationResult validationResult)
        {
            foreach (var childItem in ObjectToValidate.Stacks)
            {
                // A child for which the provider returns no validator adds nothing to the result.
                var result = ValidatorProvider.GetValidatorFor<ILayerStack, IStackupDocument>(childItem, ValidationContext)?.Validate();
                if (result != null)
                {
                    validationResult.Merge(result);
                }
            }
        }

        private void ValidateImpedanceProfiles(ValidationResult validationResult)
        {
            foreach (var childItem in ObjectToValidate.ImpedanceProfiles)
            {
                var result = ValidatorProvider.GetValidatorFor<IImpedanceProfile, IStackupDocument>(childItem, ValidationContext)?.Validate();
                if (result != null)
                {
                    validationResult.Merge(result);
                }
            }
        }

        private void ValidateTransmissionLines(ValidationResult validationResult)
        {
            foreach (var childItem in ObjectToValidate.TransmissionLines)
            {
                var result = ValidatorProvider.GetValidatorFor<ITransmissionLine, IStackupDocument>(childItem, ValidationContext)?.Validate();
                if (result != null)
                {
                    validationResult.Merge(result);
                }
            }
        }

    }
}
