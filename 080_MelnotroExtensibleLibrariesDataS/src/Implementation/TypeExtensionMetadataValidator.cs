/*
 * Checks a TypeExtensionMetadata against its DataContext, adding an Error annotation when the
 * extension's own id is empty or when the type it extends is empty or not registered among the
 * context's types.
 */
using System;

using Melnotro.ExtensibleLibraries.Properties;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class TypeExtensionMetadataValidator : ValidatorBase<TypeExtensionMetadata, DataContext>
    {
        public TypeExtensionMetadataValidator(TypeExtensionMetadata objectToValidate, DataContext validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        /// <summary>
        /// Both checks run independently, so one extension can receive two annotations.
        /// </summary>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(ValidationContext);

            if (ObjectToValidate.Id.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "Id",
                    Resources.Validation_TypeExtensionIdEmpty,
                    ValidationSeverity.Error));
            }

            // The lookup only runs for a non-empty ExtendedTypeId, so an empty id produces a
            // single annotation, not both an empty-id and a not-found message.
            if (ObjectToValidate.ExtendedTypeId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "ExtendedTypeId",
                    Resources.Validation_TypeExtensionTypeIdEmpty,
                    ValidationSeverity.Error));
            }
            else
            {
                // A null result means no type with that id is registered in the context.
                if(ValidationContext.Types.Dictionary.GetOrDefault(ObjectToValidate.ExtendedTypeId, null) == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "ExtendedTypeId",
                        string.Format(Resources.Validation_TypeExtensionTypeNotFound, ObjectToValidate.ExtendedTypeId),
                        ValidationSeverity.Error));
                }
            }

            return result;
        }
    }
}
