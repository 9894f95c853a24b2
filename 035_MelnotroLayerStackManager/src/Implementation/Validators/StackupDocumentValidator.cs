/*
 * Validates a stackup document's own identity fields and then its stackup, and returns one
 * combined result. Document-level errors are added first. The stackup is then checked by whatever
 * validator the document's provider returns for it, and those annotations are merged in.
 */
namespace Melnotro.LayerStackManager.Implementation.Validators
{
    using Infrastructure.Validation;
    using Properties;

    public class StackupDocumentValidator : ValidatorBase<IStackupDocument>
    {
        public StackupDocumentValidator(IStackupDocument objectToValidate) : base(objectToValidate)
        {
        }

        /// <summary>
        /// Null when the document does not implement the internal interface; stackup validation is
        /// then skipped.
        /// </summary>
        protected Services.IStackupDocumentInternal Document => ObjectToValidate as Services.IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            var validationResult = new ValidationResult();
            ValidateDocumentProperties(validationResult);
            ValidateStackup(validationResult);

            return validationResult;
        }

        private void ValidateDocumentProperties(ValidationResult validationResult)
        {
            // DocumentId, RevisionId and RevisionDate count as missing while they hold their
            // type's default value. The name counts as missing when it is null or empty.
            if (ObjectToValidate.DocumentId == default(System.Guid))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.DocumentId),
                    Resources.Validation_Document_IdEmpty,
                    ValidationSeverity.Error));
            }

            if (string.IsNullOrEmpty(ObjectToValidate.DocumentName))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.DocumentName),
                    Resources.Validation_Document_NameEmpty,
                    ValidationSeverity.Error));
            }

            if (ObjectToValidate.RevisionId == default(System.Guid))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.DocumentId),
                    Resources.Validation_Document_RevisionIdEmpty,
                    ValidationSeverity.Error));
            }

            if (ObjectToValidate.RevisionDate == default(System.DateTime))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.DocumentId),
                    Resources.Validation_Document_RevisionDateEmpty,
                    ValidationSeverity.Error));
            }
        }

        private void ValidateStackup(ValidationResult validationResult)
        {
            // A null anywhere along the chain (no internal document, no services, no provider, or
            // no validator for IStackup) leaves the stackup unvalidated and adds no annotation.
            // The document itself is passed as the context.
            var result = ValidatorProvider?.GetValidatorFor<IStackup, IStackupDocument>(ObjectToValidate.Stackup, ObjectToValidate)?.Validate();
            if (result != null)
            {
                // The stackup's annotations are combined with the document-level ones.
                validationResult.Merge(result);
            }
        }
    }
}
