/*
 * Validates a whole DataContext by checking the library id and version itself, then handing each
 * type, type extension, entity and entity extension to a validator obtained from the injected
 * provider. It always passes the full context, so those validators can compare an item with its
 * siblings. Every annotation ends up in one ValidationResult, ordered as library fields, types,
 * type extensions, entities, then entity extensions. Items for which the provider returns no
 * validator are skipped without any annotation.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class DataContextValidator   : ValidatorBase<DataContext>
    {
        public DataContextValidator(DataContext objectToValidate, IValidatorProvider validatorProvider) : base(objectToValidate)
        {
            this.ValidatorProvider = validatorProvider;
        }

        /// <summary>
        /// Source of per-item validators; it is asked once for every item on each Validate call.
        /// </summary>
        protected IValidatorProvider ValidatorProvider { get; }

        public override IValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();

            if (this.ObjectToValidate.LibraryId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(DataContext.LibraryId), "Library id can not be empty", ValidationSeverity.Error));
            }

            // Only a value equal to new Version(), which is 0.0 with build and revision undefined,
            // counts as empty; for example Version.Parse("0.0.0") has build 0, so it is not equal
            // and passes.
            if (this.ObjectToValidate.Version.Equals(new Version()))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(DataContext.Version), "Library version can not be empty", ValidationSeverity.Error));
            }

            foreach (var it in ObjectToValidate.Types)
            {
                ValidateType(it, result);
            }

            foreach (var it in ObjectToValidate.TypeExtensions)
            {
                ValidateTypeExtension(it, result);
            }

            foreach (var it in ObjectToValidate.Entities)
            {
                ValidateEntity(it, result);
            }

            foreach (var it in ObjectToValidate.EntityExtensions)
            {
                ValidateEntityExtension(it, result);
            }

            return result;
        }

        /// <summary>
        /// The four Validate helpers share one pattern: ask the provider for a validator keyed on
        /// the item type and DataContext, run it, and merge its annotations into the caller's
        /// result. A null validator or null result adds nothing. They are public, so a caller can
        /// validate a single item against the context with its own result object.
        /// </summary>
        public void ValidateType(TypeMetadata type, ValidationResult validationResult)
        {
           var validator = this.ValidatorProvider.GetValidatorFor<TypeMetadata, DataContext>(type, ObjectToValidate);
           var res = validator?.Validate();
           if (res != null)
           {
               validationResult.Merge(res);
           }
        }
        
        public void ValidateTypeExtension(TypeExtensionMetadata typeExtension, ValidationResult validationResult)
        {
           var validator = this.ValidatorProvider.GetValidatorFor<TypeExtensionMetadata, DataContext>(typeExtension, ObjectToValidate);
           var res = validator?.Validate();
           if (res != null)
           {
               validationResult.Merge(res);
           }
        }

        public void ValidateEntity(Entity entity, ValidationResult validationResult)
        {
           var validator = this.ValidatorProvider.GetValidatorFor<Entity, DataContext>(entity, ObjectToValidate);
           var res = validator?.Validate();
           if (res != null)
           {
               validationResult.Merge(res);
           }
        }

        public void ValidateEntityExtension(EntityExtension entityExtension, ValidationResult validationResult)
        {
           var validator = this.ValidatorProvider.GetValidatorFor<EntityExtension, DataContext>(entityExtension, ObjectToValidate);
           var res = validator?.Validate();
           if (res != null)
           {
               validationResult.Merge(res);
           }
        }
    }
}
