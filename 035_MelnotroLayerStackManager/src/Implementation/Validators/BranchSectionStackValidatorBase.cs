/*
 * Checks that a branch section stack is connected. If it has an assigned layer stack but lacks a
 * parent layer or layer, and its branch section has a parent section, an error is reported on
 * Name.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Geometry;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    public class BranchSectionStackValidatorBase : ValidatorBase<IBranchSectionStack, IStackupDocument>
    {
        #region Constructors

        public BranchSectionStackValidatorBase(IBranchSectionStack objectToValidate, IStackupDocument validationContext) : base(objectToValidate, validationContext)
        {
        }

        #endregion Constructors

        protected IStackup Stackup => ValidationContext.Stackup;
        /// <summary>
        /// Null when the context is not an IStackupDocumentInternal; ValidatorProvider is then null
        /// as well.
        /// </summary>
        protected IStackupDocumentInternal Document => ValidationContext as IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            // Always create an own validation result instance.
            // This avoids interdependency between multiple validation routines.
            var validationResult = new ValidationResult();

            // Validate stack connection.
            ValidateStackConnection(validationResult);
            return validationResult;
        }

        // Validate stack connection.
        private void ValidateStackConnection(ValidationResult validationResult)
        {
            // Only stacks with an assigned layer stack are checked. The error requires that a
            // connecting layer id is missing and that the matching section, searched across all
            // branches, has a parent section.
            if (ObjectToValidate.LayerStackId != null)
            {
                if (!(ObjectToValidate.ParentLayerId != null && ObjectToValidate.LayerId != null))
                {
                    IBranchSectionData branchSectionData = Stackup.Branches.SelectMany(x => x.BranchSections)
                        .FirstOrDefault(x => x.Id == ObjectToValidate.BranchSectionStackId.BranchSectionId);
                    if (branchSectionData?.ParentSectionId != null)
                    {
                        Stackup.Stacks.GetByKey((Guid)ObjectToValidate.LayerStackId);
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "Name",
                            Properties.Resources.Validation_Stack_Unconnected, ValidationSeverity.Error));
                    }
                }
            }
        }
    }
}
