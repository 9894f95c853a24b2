/*
 * Checks one type definition: it needs a non-empty id and a name that is not null, empty or
 * whitespace. Within the DataContext, both the id and the name must be unique among the other
 * types.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using System.Linq;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class TypeMetadataValidator : ValidatorBase<TypeMetadata, DataContext>
    {
        public TypeMetadataValidator(TypeMetadata objectToValidate, DataContext validationContext) : base(objectToValidate, validationContext)
        {
        }


        /// <inheritdoc/>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(this.ValidationContext);

            if (this.ObjectToValidate.Id.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeMetadata.Id), "Type id can not be empty", ValidationSeverity.Error));
            }

            if (string.IsNullOrWhiteSpace(this.ObjectToValidate.TypeName))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeMetadata.TypeName), "Type name can not be empty", ValidationSeverity.Error));
            }

            // Each check scans every type in the context except this instance, so validating all n
            // types costs about n squared comparisons, and each member of a duplicate pair reports
            // the clash when it is validated.
            if (ValidationContext.Types.Where(x => x != ObjectToValidate).Where(x => x.Id.Equals(ObjectToValidate.Id)).Any())
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeMetadata.Id), $"Duplicate type id: {ObjectToValidate.Id}", ValidationSeverity.Error));
            }

            // Names are compared with ordinal, case-sensitive ==, so "Pump" and "pump" are
            // distinct; two types with null names also match each other here.
            if (ValidationContext.Types.Where(x => x != ObjectToValidate).Where(x => x.TypeName == ObjectToValidate.TypeName).Any())
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(TypeMetadata.TypeName), $"Duplicate type name: {ObjectToValidate.TypeName}", ValidationSeverity.Error));
            }

            return result;
        }
    }
}
