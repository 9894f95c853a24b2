/*
 * Validates a branch's name and then each of its sections, collecting all annotations into one new
 * result; subclasses can override ValidateSections to change the section step.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Geometry;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    public class BranchValidatorBase : ValidatorBase<IBranch, IStackupDocument>
    {
        #region Constructors

        public BranchValidatorBase(IBranch objectToValidate, IStackupDocument validationContext) : base(objectToValidate, validationContext)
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

            ValidateName(validationResult);
            ValidateSections(validationResult);
            return validationResult;
        }
        private void ValidateName(ValidationResult validationResult)
        {
            // Validate name.
            if (string.IsNullOrEmpty(ObjectToValidate.Name))
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "Name",
                    Properties.Resources.Validation_Branch_NameEmpty, ValidationSeverity.Error));

            // Names are compared case-insensitively across all branches of the stackup, and a
            // count above one reports a duplicate. For example, "Flex" and "FLEX" count as two
            // matches.
            if (ValidationContext.Stackup.Branches.Count(x => string.Equals(x.Name, ObjectToValidate.Name, StringComparison.OrdinalIgnoreCase)) > 1)
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "Name",
                    Properties.Resources.Validation_Branch_NameDuplicate, ValidationSeverity.Error));
        }
        protected virtual void ValidateSections(ValidationResult validationResult)
        {
            foreach (var section in ObjectToValidate.BranchSections)
            {
                // Each section's validator comes from the document's provider, which must be
                // present. A section that has no validator adds no annotations.
                var results = ValidatorProvider.GetValidatorFor(section, ValidationContext)?.Validate();
                if (results != null) validationResult.Merge(results);
            }
        }
    }
}
