/*
 * Checks one entity extension on its own: both parts of its composite id, the entity id and the
 * type extension id, must be non-empty Guids. Both failures are reported against the Id member, so
 * a fully empty id yields two annotations. It does not look up the referenced entity or type
 * extension in the DataContext.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class EntityExtensionValidator : ValidatorBase<EntityExtension, DataContext>
    {
        public EntityExtensionValidator(EntityExtension objectToValidate, DataContext validationContext) : base(objectToValidate, validationContext)
        {
        }


        /// <inheritdoc/>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(this.ValidationContext);

            if (this.ObjectToValidate.Id.EntityId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(EntityExtension.Id), "Entity id can not be empty", ValidationSeverity.Error));
            }

            if (this.ObjectToValidate.Id.TypeExtensionId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(EntityExtension.Id), "Entity type extension id can not be empty", ValidationSeverity.Error));
            }

            return result;
        }
    }
}
