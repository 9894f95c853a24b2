/*
 * Checks an entity definition against the type metadata in the data context. Every problem is
 * added as an annotation to one validation result, so checking goes on after a failure. An empty
 * Id or TypeId is reported. A type that resolves then drives a pass over its default properties,
 * checking each value for presence, type compatibility and, for dimensional values, min/max
 * bounds. A last pass reports every property name on the definition that the type does not
 * declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using Melnotro.ExtensibleLibraries.Properties;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    /// <summary>
    /// Validates definitions whose property bag is keyed by plain string names, matched against
    /// each PropertyMetadata's Id.Name.
    /// </summary>
    internal class EntityDefinitionValidator : ValidatorBase<IEntityDefinition, DataContext>
    {
        public EntityDefinitionValidator(IEntityDefinition objectToValidate, DataContext validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        public override IValidationResult Validate()
        {
            // Every check below appends to this one result, so a definition with several problems
            // yields several annotations.
            ValidationResult<DataContext> validationResult = new ValidationResult<DataContext>(ValidationContext);

            if (ObjectToValidate.Id.Equals(Guid.Empty))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "Id", Resources.Validation_EntityIdEmpty)); // $NON-NLS-0$
            }

            if (ObjectToValidate.TypeId.Equals(Guid.Empty))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "TypeId", Resources.Validation_EntityTypeIdEmpty)); // $NON-NLS-0$
            }
            else
            {
                // Only a non-empty TypeId is looked up; an id missing from the context's type
                // dictionary is reported and skips all property checks, since there is no metadata
                // to compare against.
                TypeMetadata entityType = ValidationContext.Types.Dictionary.GetOrDefault(ObjectToValidate.TypeId, null);
                if (entityType == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "TypeId", string.Format(Resources.Validation_EntityTypeNotFound, ObjectToValidate.TypeId))); // $NON-NLS-0$
                }
                else
                {
                    // Collects each declared name visited below, including names that failed the
                    // required check, so the last pass reports only names the type does not
                    // declare.
                    HashSet<string> alreadyValidatedPropertyNames = new HashSet<string>();
                    foreach (PropertyMetadata propertyMetadata in entityType.AggregatedProperties.DefaultProperties)
                    {
                        string propertyName = propertyMetadata.Id.Name;
                        // A name missing from the bag and a name mapped to null both arrive here
                        // as null.
                        object propertyValue = ObjectToValidate.Properties.GetOrDefault(propertyName, null);
                        // A property is required only when it is not optional and has no default
                        // value; a declared default lets a missing value pass.
                        if (!propertyMetadata.IsOptional && propertyMetadata.DefaultValue == null)
                        {
                            // An empty string counts as missing; for a non-string value the
                            // as-cast gives null, which never equals string.Empty, so values such
                            // as 0 or false pass.
                            if (propertyValue == null || (propertyValue as string) == string.Empty)
                            {
                                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(propertyName), string.Format(Resources.Validation_EntityPropertyRequired, propertyName)));
                                alreadyValidatedPropertyNames.Add(propertyName);
                                // Skips the type and range checks, which have nothing to test on a
                                // missing value.
                                continue;
                            }
                        }

                        if (propertyValue != null)
                        {
                            Type propertyValueType = propertyValue.GetType();
                            // IsAssignableFrom accepts the exact type and any derived or
                            // implementing type, so conversion is tried only for other types.
                            if (!propertyMetadata.PropertyType.IsAssignableFrom(propertyValueType))
                            {
                                bool isTypeConvertable = false;
                                TypeConverter typeConverter = TypeDescriptor.GetConverter(propertyMetadata.PropertyType);
                                // A converter that claims support for the source type may still
                                // throw on a particular value, such as a string that is not a
                                // number; any exception is treated as not convertible instead of
                                // being propagated.
                                if (typeConverter != null && typeConverter.CanConvertFrom(propertyValueType))
                                {
                                    try
                                    {
                                        // The converted value replaces the original, so the
                                        // dimensional range check below sees the converted object
                                        // rather than the raw value.
                                        propertyValue = typeConverter.ConvertFrom(propertyValue);
                                        isTypeConvertable = true;
                                    }
                                    catch
                                    {
                                        isTypeConvertable = false;
                                    }
                                }
                                // An unconvertible string is still accepted when the property
                                // allows free text; any other unconvertible value is reported as
                                // incompatible, but checking of this property continues to the
                                // range test.
                                if (!isTypeConvertable && !(propertyMetadata.AllowFreeText && propertyValueType == typeof(string)))
                                {
                                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(propertyName), string.Format(Resources.Validation_EntityPropertyIncompatibleType, new object[] {propertyName, propertyValue, propertyValueType, propertyMetadata.PropertyType})));
                                }
                            }

                            IDimValue dimValue = propertyValue as IDimValue;
                            // Range checks apply only to dimensional values, and only when at
                            // least one bound is set.
                            if (dimValue != null && (propertyMetadata.MinValue != null || propertyMetadata.MaxValue != null))
                            {
                                DimValue dimPropertyValue = new DimValue(dimValue);

                                bool belowMin = propertyMetadata.MinValue != null && propertyMetadata.MinValue.Value > dimPropertyValue;
                                bool aboveMax = propertyMetadata.MaxValue != null && propertyMetadata.MaxValue.Value < dimPropertyValue;
                                // The branches choose one message: min-only, max-only, or range
                                // when both bounds exist. Example: with Min 10 and Max 20, a value
                                // of 5 sets belowMin, but MaxValue is set, so the third branch
                                // reports the range message.
                                if (belowMin && propertyMetadata.MaxValue == null)
                                {
                                    // The value is shown converted to the minimum's unit, next to
                                    // the minimum itself, so both read in the same unit.
                                    validationResult.Annotations.Add(new ValidationAnnotation(
                                        ObjectToValidate,
                                        CollectionHelper.GetIndexerPropertyName(propertyName),
                                        string.Format(
                                            Resources.Validation_EntityPropertyMinViolation,
                                            propertyMetadata.DisplayName,
                                            dimPropertyValue.ConvertTo(propertyMetadata.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                                            propertyMetadata.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                                }
                                else if (aboveMax && propertyMetadata.MinValue == null)
                                {
                                    validationResult.Annotations.Add(new ValidationAnnotation(
                                        ObjectToValidate,
                                        CollectionHelper.GetIndexerPropertyName(propertyName),
                                        string.Format(
                                            Resources.Validation_EntityPropertyMaxViolation,
                                            propertyMetadata.DisplayName,
                                            dimPropertyValue.ConvertTo(propertyMetadata.MaxValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                                            propertyMetadata.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                                }
                                else if (belowMin || aboveMax)
                                {
                                    // Both bounds are set on this path, so both are dereferenced;
                                    // the value is shown in the minimum's unit even when it is the
                                    // maximum that was exceeded.
                                    validationResult.Annotations.Add(new ValidationAnnotation(
                                        ObjectToValidate,
                                        CollectionHelper.GetIndexerPropertyName(propertyName),
                                        string.Format(
                                            Resources.Validation_EntityPropertyRangeViolation,
                                            propertyMetadata.DisplayName,
                                            dimPropertyValue.ConvertTo(propertyMetadata.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                                            propertyMetadata.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                                            propertyMetadata.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                                }
                            }
                        }

                        // Recorded after all checks, whether they passed or not.
                        alreadyValidatedPropertyNames.Add(propertyName);
                    }

                    // Except yields the distinct names that are on the definition but not among
                    // the type's default properties, compared case-sensitively by the default
                    // string comparer; each is reported as not defined.
                    foreach (string propertyName in ObjectToValidate.Properties.Keys.Except(alreadyValidatedPropertyNames))
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(propertyName), string.Format(Resources.Validation_EntityPropertyNotDefined, propertyName)));
                    }
                }
            }

            return validationResult;
        }
    }
}
