/*
 * Checks one type extension: its own id and the id of the type it extends must be non-empty, and
 * no other extension in the DataContext may share its id. The extended type id is not checked
 * against the context's types.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using System.Linq;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class TypeExtensionMetadataValidator : ValidatorBase<TypeExtensionMetadata, DataContext>
    {
        public TypeExtensionMetadataValidator(TypeExtensionMetadata objectToValidate, DataContext validationContext) : base(objectToValidate, validationContext)
        {
        }


        /// <inheritdoc/>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(this.ValidationContext);

            if (this.ObjectToValidate.Id.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeExtensionMetadata.Id), "Type extension id can not be empty", ValidationSeverity.Error));
            }

            if (this.ObjectToValidate.ExtendedTypeId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeExtensionMetadata.ExtendedTypeId), "Extended type id can not be empty", ValidationSeverity.Error));
            }

            // Scans the whole TypeExtensions collection for each extension validated, skipping
            // only this instance. With two extensions both using Guid.Empty, each collects an
            // empty-id error and a duplicate-id error.
            if (ValidationContext.TypeExtensions.Where(x => x != ObjectToValidate).Where(x => x.Id.Equals(ObjectToValidate.Id)).Any())
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeExtensionMetadata.Id), $"Duplicate type extension id: {ObjectToValidate.Id}", ValidationSeverity.Error));
            }


            return result;
        }
    }
}
