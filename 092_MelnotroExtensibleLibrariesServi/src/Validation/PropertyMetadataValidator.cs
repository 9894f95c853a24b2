/*
 * Validates one property definition against the DataContext it belongs to. Validate runs a fixed
 * sequence of independent checks and collects every failure as an Error annotation rather than
 * stopping at the first. The checks cover name syntax, owner ids, property type, the enum flag,
 * dimension and entity-reference requirements, whether the owner exists and the name is unique
 * within it, and finally whether enum values and the default value fit the property type. The
 * owner lookup reads the context's Types and TypeExtensions dictionaries, so the result depends on
 * what else is loaded in the same context.
 */
using Melnotro.Infrastructure.Validation;
using System;
using Melnotro.Data.Dimensional;
using System.Text.RegularExpressions;
using System.Linq;
using Melnotro.Collections;
using Melnotro.Infrastructure.Extensions;
using System.Collections.Generic;

namespace Melnotro.ExtensibleLibraries.Service.Validation
{
    internal class PropertyMetadataValidator : ValidatorBase<PropertyMetadata, DataContext>
    {
        public PropertyMetadataValidator(PropertyMetadata objectToValidate, DataContext validationContext) : base(objectToValidate, validationContext)
        {
        }
        
        /// <inheritdoc/>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(this.ValidationContext);

            // Regex.IsMatch throws ArgumentNullException for a null name, so Id.Name must be set
            // before this runs.
            if (!propertyNameRegex.IsMatch(ObjectToValidate.Id.Name))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.Id), $"Invalid property name: {ObjectToValidate.Id.Name}", ValidationSeverity.Error));
            }

            if (this.ObjectToValidate.Id.TypeId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.Id), "Property owner type id can not be empty", ValidationSeverity.Error));
            }

            // An absent TypeExtensionId is allowed and means the property belongs directly to its
            // type; only an id that is present but empty is rejected.
            if (ObjectToValidate.Id.TypeExtensionId.HasValue)
            {
                if (this.ObjectToValidate.Id.TypeExtensionId.Value.Equals(Guid.Empty))
                {
                    result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.Id), "Property owner type extension id can not be empty", ValidationSeverity.Error));
                }
            }

            if (ObjectToValidate.PropertyType == null)
            {
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.PropertyType), "Property type can not be null", ValidationSeverity.Error));
            }

            if (this.ObjectToValidate.EnumValues.Any())
            {
                if (!this.ObjectToValidate.IsEnum)
                {
                    result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.EnumValues), "Property is not marked as enum but contains enum values", ValidationSeverity.Error));
                }
            }

            // Types registered in either DimUnitRepository map are dimensional values, and those
            // must supply a Dimension; other types may leave it unset.
            if (ObjectToValidate.PropertyType != null)
            {
                if (DimUnitRepository.DescriptorsByType.ContainsKey(this.ObjectToValidate.PropertyType) || DimUnitRepository.UnitsByType.ContainsKey(this.ObjectToValidate.PropertyType))
                {
                    if(!this.ObjectToValidate.Dimension.HasValue)
                    {
                        result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.Dimension), "Property has type of concrete dimension value but dimension is empty", ValidationSeverity.Error));
                    }
                }
            }

            if (ObjectToValidate.PropertyType != null)
            {
                if (this.ObjectToValidate.PropertyType == typeof(EntityReference))
                {
                    if(!this.ObjectToValidate.ExtensibleTypeId.HasValue)
                    {
                        result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.ExtensibleTypeId), "Property has type of entity reference but entity type is empty", ValidationSeverity.Error));
                    }
                }
            }

            // Stays null when the owner cannot be resolved, which skips the duplicate-name check
            // below.
            IEnumerable<PropertyMetadata> propertiesToValidate = null;
            // An owning type extension takes precedence over the type. A TypeExtensionId that is
            // present but empty falls through to the TypeId lookup, and when both ids are empty no
            // owner is looked up at all.
            if (this.ObjectToValidate.Id.TypeExtensionId.HasValue && !this.ObjectToValidate.Id.TypeExtensionId.Value.Equals(Guid.Empty))
            {
                var typeExtension = ValidationContext.TypeExtensions.Dictionary.GetOrDefault(this.ObjectToValidate.Id.TypeExtensionId.Value);
                if (typeExtension == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.Id), $"Property owner type extension not found: {ObjectToValidate.Id.TypeExtensionId}", ValidationSeverity.Error));
                }
                else
                {
                    propertiesToValidate = typeExtension.Properties;
                }
            }
            else if(!this.ObjectToValidate.Id.TypeId.Equals(Guid.Empty))
            {
                var type = ValidationContext.Types.Dictionary.GetOrDefault(this.ObjectToValidate.Id.TypeId);
                if (type == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "TypeId", $"Property owner type not found: {ObjectToValidate.Id.TypeId}", ValidationSeverity.Error));
                }
                else
                {
                    propertiesToValidate = type.Properties;
                }
            }

            if (propertiesToValidate != null)
            {
                // The property is compared with its siblings other than itself by ordinal,
                // case-sensitive name. Two properties sharing a name in the same owner each get
                // this annotation when validated, while the same name in different owners is
                // allowed.
                if (propertiesToValidate.Where(x => x != ObjectToValidate).Where(x => x.Id.Name == ObjectToValidate.Id.Name).Any())
                {
                    result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "Name", $"Duplicate property name: {ObjectToValidate.Id.Name}", ValidationSeverity.Error));
                }
            }

            // Compatibility uses Type.IsAssignableFrom on the runtime type of each boxed value.
            // For a long property, an enum value of 5 stored as int fails because Int32 is not
            // assignable to Int64, while a null value is always accepted.
            if (ObjectToValidate.PropertyType != null)
            {
                foreach (var it in ObjectToValidate.EnumValues)
                {
                    if (it.Value != null)
                    {
                        var valueType = it.Value.GetType();
                        if (!ObjectToValidate.PropertyType.IsAssignableFrom(valueType))
                        {
                            result.Annotations.Add(new ValidationAnnotation(it, nameof(EnumValue.Value), $"Enum value type {valueType} is incompatible with property type {ObjectToValidate.PropertyType}", ValidationSeverity.Error));
                        }
                    }
                }

                if (ObjectToValidate.DefaultValue != null)
                {
                    var valueType = ObjectToValidate.DefaultValue.GetType();
                    if (!ObjectToValidate.PropertyType.IsAssignableFrom(valueType))
                    {
                        result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(PropertyMetadata.DefaultValue), $"Default value type {valueType} is incompatible with property type {ObjectToValidate.PropertyType}", ValidationSeverity.Error));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The first and last characters must be non-whitespace, and every character between them
        /// must be neither whitespace nor a comma, so a name needs at least three characters: "abc"
        /// passes, while "ab" and "a b c" fail.
        /// </summary>
        private static readonly Regex propertyNameRegex = new Regex("^\\S[^\\s\\,]+\\S$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    }
}
