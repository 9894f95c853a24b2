/*
 * Checks one entity on its own: its id and its type id must not be Guid.Empty, and each failure
 * adds a separate Error annotation to a result tied to the DataContext. It does not check whether
 * TypeId names a type that exists in the context, and it makes no duplicate-id check.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class EntityValidator : ValidatorBase<Entity, DataContext>
    {
        public EntityValidator(Entity objectToValidate, DataContext validationContext) : base(objectToValidate, validationContext)
        {
        }


        /// <inheritdoc/>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(this.ValidationContext);

            if (this.ObjectToValidate.Id.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(Entity.Id), "Entity id can not be empty", ValidationSeverity.Error));
            }

            if (this.ObjectToValidate.TypeId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(Entity.TypeId), "Entity type can not be empty", ValidationSeverity.Error));
            }

            return result;
        }
    }
}
