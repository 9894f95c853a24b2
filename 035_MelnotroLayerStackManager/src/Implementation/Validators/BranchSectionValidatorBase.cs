/*
 * Validates a branch section by running the provider's validator on each of its stacks and merging
 * their results into one new result. Stacks without a validator add nothing.
 */
using Melnotro.Infrastructure.Geometry;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    public class BranchSectionValidatorBase : ValidatorBase<IBranchSection, IStackupDocument>
    {
        #region Constructors

        public BranchSectionValidatorBase(IBranchSection objectToValidate, IStackupDocument validationContext) : base(objectToValidate, validationContext)
        {
        }

        #endregion Constructors

        protected IStackup Stackup => ValidationContext.Stackup;
        protected IStackupDocumentInternal Document => ValidationContext as IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            // Always create an own validation result instance.
            // This avoids interdependency between multiple validation routines.
            var validationResult = new ValidationResult();

            ValidateBranchSectionStack(validationResult);
            return validationResult;
        }

        private void ValidateBranchSectionStack(ValidationResult validationResult)
        {
            foreach (var stack in ObjectToValidate.Stacks)
            {
                // ValidatorProvider is dereferenced directly, so the context must be an
                // IStackupDocumentInternal whose document services supply a validator provider.
                var results = ValidatorProvider.GetValidatorFor(stack, ValidationContext)?.Validate();
                if (results != null) validationResult.Merge(results);
            }
        }
    }
}
