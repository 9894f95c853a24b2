/*
 * Checks one PropertyMetadata against its DataContext and records each problem as an Error
 * annotation instead of stopping at the first. Validate first runs independent rules on the name,
 * the owner ids, the property type, the enum values, the dimension and the entity reference
 * target. It then looks up the owning type extension, or otherwise the owning type, in the
 * context, to catch missing owners and duplicate names in that owner's property list. Last, it
 * checks that enum and default values fit the declared property type.
 */
using System;
using System.Text.RegularExpressions;
using Melnotro.ExtensibleLibraries.Properties;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using System.Linq;
using Melnotro.Data.Dimensional;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class PropertyMetadataValidator : ValidatorBase<PropertyMetadata, DataContext>
    {
        /// <summary>
        /// Names must start with a letter, then use letters, digits, underscores or dots, and end
        /// in any non-whitespace character, ignoring case. A name therefore needs at least two
        /// characters: "a" fails, while "a1" and "Area.Total" pass.
        /// </summary>
        private static readonly Regex propertyNameRegex =
            new Regex(@"^[a-z][a-z\d_\.]*\S$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public PropertyMetadataValidator(PropertyMetadata objectToValidate, DataContext validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        /// <summary>
        /// Annotations accumulate, and no rule prevents later rules from running, so one property
        /// can receive several errors.
        /// </summary>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(ValidationContext);

            if (!propertyNameRegex.IsMatch(ObjectToValidate.Id.Name))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "Id",
                    string.Format(Resources.Validation_PropertyNameRules, ObjectToValidate.Id.Name),
                    ValidationSeverity.Error));
            }

            if (ObjectToValidate.Id.TypeId.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "Id",
                    string.Format(Resources.Validation_PropertyOwnerTypeIdEmpty),
                    ValidationSeverity.Error));
            }

            // A null TypeExtensionId means the property belongs directly to a type. Only an id
            // that is present but empty is an error.
            if (ObjectToValidate.Id.TypeExtensionId != null)
            {
                if (ObjectToValidate.Id.TypeExtensionId.Value.Equals(Guid.Empty))
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "Id",
                        string.Format(Resources.Validation_PropertyOwnerTypeExtensionIdEmpty),
                        ValidationSeverity.Error));
                }
            }

            if(ObjectToValidate.PropertyType == null)
            {
                result.Annotations.Add(new ValidationAnnotation(
                       ObjectToValidate,
                       "PropertyType",
                       string.Format(Resources.Validation_PropertyOwnerTypeExtensionIdEmpty),
                       ValidationSeverity.Error));
            }

            // Enum values are only allowed on enum properties. EnumValues is enumerated without a
            // null check.
            if(ObjectToValidate.EnumValues.Any() && !ObjectToValidate.IsEnum)
            {
                result.Annotations.Add(new ValidationAnnotation(
                       ObjectToValidate,
                       "EnumValues",
                       string.Format(Resources.Validation_PropertyUnexpectedEnumValues),
                       ValidationSeverity.Error));
            }

            // A property type that has a descriptor in DimUnitRepository.DescriptorsByType
            // requires a Dimension.
            if (ObjectToValidate.PropertyType != null && DimUnitRepository.DescriptorsByType.ContainsKey(ObjectToValidate.PropertyType))
            {
                if (ObjectToValidate.Dimension == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "Dimension",
                        string.Format(Resources.Validation_PropertyDimensionEmpty),
                        ValidationSeverity.Error));
                }
            }

            // An EntityReference property must name the extensible type it points to through
            // ExtensibleTypeId.
            if(ObjectToValidate.PropertyType != null && ObjectToValidate.PropertyType == typeof(EntityReference))
            {
                if(ObjectToValidate.ExtensibleTypeId == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "ExtensibleTypeId",
                        string.Format(Resources.Validation_PropertyEntityTypeEmpty),
                        ValidationSeverity.Error));
                }
            }

            // A non-empty TypeExtensionId takes precedence over TypeId, so duplicates are searched
            // only among that extension's properties. A TypeExtensionId that is present but empty
            // falls through to the TypeId lookup. If no owner id is usable or no owner is found,
            // properties stays null and the duplicate check is skipped.
            DataContext validationContext = ValidationContext;
            System.Collections.Generic.IEnumerable<PropertyMetadata> properties = null;
            if (ObjectToValidate.Id.TypeExtensionId != null &&
                !ObjectToValidate.Id.TypeExtensionId.Value.Equals(Guid.Empty))
            {
                TypeExtensionMetadata typeExtension = validationContext.TypeExtensions.Dictionary
                    .GetOrDefault(ObjectToValidate.Id.TypeExtensionId.Value, null);

                if (typeExtension == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "Id",
                        string.Format(Resources.Validation_PropertyOwnerTypeExtensionNotFound, ObjectToValidate.Id.TypeExtensionId),
                        ValidationSeverity.Error));
                }
                else
                {
                    properties = typeExtension.Properties;
                }
            }
            else if (!ObjectToValidate.Id.TypeId.Equals(Guid.Empty))
            {
                TypeMetadata type = validationContext.Types.Dictionary
                    .GetOrDefault(ObjectToValidate.Id.TypeId, null);

                if (type == null)
                {
                    result.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        "TypeId",
                        string.Format(Resources.Validation_PropertyOwnerTypeNotFound, ObjectToValidate.Id.TypeId),
                        ValidationSeverity.Error));
                }
                else
                {
                    properties = type.Properties;
                }
            }

            // The validated instance is excluded by reference, so it can already sit in its
            // owner's list. Names compare ordinally and case-sensitively, so "Width" and "width"
            // do not clash.
            if (properties != null && properties.Where(x => x != ObjectToValidate && x.Id.Name == ObjectToValidate.Id.Name).Any())
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "Name",
                    string.Format(Resources.Validation_PropertyNameDuplicate, ObjectToValidate.Id.Name),
                    ValidationSeverity.Error));
            }

            // Value compatibility needs a PropertyType; when it is null these checks are skipped.
            if(ObjectToValidate.PropertyType != null)
            {
                foreach (DSEnumValue curEnumValue in ObjectToValidate.EnumValues)
                {
                    // Null enum values are not type-checked.
                    if(curEnumValue.Value != null)
                    {
                        Type curEnumValueType = curEnumValue.Value.GetType();
                        // Each value's runtime type must be assignable to PropertyType, and a
                        // failure is annotated on the enum value itself rather than on the
                        // property. For example, an int value on a string property is flagged,
                        // while with PropertyType object every value passes.
                        if (!ObjectToValidate.PropertyType.IsAssignableFrom(curEnumValueType))
                        {
                            result.Annotations.Add(new ValidationAnnotation(
                                curEnumValue,
                                "Value",
                                string.Format(Resources.Validation_PropertyIncompatibleEnumValue, ObjectToValidate.Id.Name, curEnumValue, curEnumValueType, ObjectToValidate.PropertyType),
                                ValidationSeverity.Error));
                        }
                    }
                }

                // A null default is accepted for any type. Otherwise the same assignability rule
                // applies: an int default on a double property fails, because double is not
                // assignable from int.
                if(ObjectToValidate.DefaultValue != null)
                {
                    Type defaultValueType = ObjectToValidate.DefaultValue.GetType();
                    if (!ObjectToValidate.PropertyType.IsAssignableFrom(defaultValueType))
                    {
                        result.Annotations.Add(new ValidationAnnotation(
                            ObjectToValidate,
                            "DefaultValue",
                            string.Format(Resources.Validation_PropertyIncompatibleDefaultValue, ObjectToValidate.Id.Name, ObjectToValidate.DefaultValue, defaultValueType, ObjectToValidate.PropertyType),
                            ValidationSeverity.Error));
                    }
                }
            }

            return result;
        }
    }
}
