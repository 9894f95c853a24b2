/*
 * Validates an entity instance against the type metadata in the data context, with properties
 * keyed by PropertyId rather than by name. Validate checks Id and TypeId, resolves the type, and
 * passes each default property's value to ValidatePropertyValue. That method adds at most one
 * annotation per property and returns at its first failure. Values are read from the entity's
 * aggregated properties, but the undeclared-property pass looks only at the keys of the entity's
 * own Properties.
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
    /// Validates entity instances; each annotation is attached to the entity and collected into one
    /// result, so checking goes on after a failure.
    /// </summary>
    internal class EntityValidator : ValidatorBase<Entity, DataContext>
    {
        public EntityValidator(Entity objectToValidate, DataContext validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        public override IValidationResult Validate()
        {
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
                // An empty TypeId is never looked up; a TypeId with no dictionary entry is
                // reported and no property checks run.
                TypeMetadata entityType = ValidationContext.Types.Dictionary.GetOrDefault(ObjectToValidate.TypeId, null);
                if (entityType == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "TypeId", string.Format(Resources.Validation_EntityTypeNotFound, ObjectToValidate.TypeId))); // $NON-NLS-0$
                }
                else
                {
                    // Holds PropertyId values rather than names, so the final Except matches keys
                    // by PropertyId equality.
                    HashSet<PropertyId> alreadyValidatedPropertyIds = new HashSet<PropertyId>();
                    foreach (PropertyMetadata propertyMetadata in entityType.AggregatedProperties.DefaultProperties)
                    {
                        // Reads from AggregatedProperties, a different collection from the
                        // Properties map used in the last pass.
                        object propertyValue = ObjectToValidate.AggregatedProperties.GetOrDefault(propertyMetadata.Id, null);
                        ValidatePropertyValue(propertyValue, propertyMetadata, validationResult);

                        // Every declared id is recorded, whatever ValidatePropertyValue found.
                        alreadyValidatedPropertyIds.Add(propertyMetadata.Id);
                    }

                    foreach (PropertyId propertyId in ObjectToValidate.Properties.Keys.Except(alreadyValidatedPropertyIds))
                    {
                        // The PropertyId itself, not a name, is passed for the indexer and
                        // formatted into the message.
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(propertyId), string.Format(Resources.Validation_EntityPropertyNotDefined, propertyId)));
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Checks one property in order (required, type compatibility, dimensional bounds) and
        /// returns after the first annotation, so a property never gets more than one.
        /// </summary>
        private void ValidatePropertyValue(object propertyValue, PropertyMetadata property, ValidationResult<DataContext> validationResult)
        {
            // Only IsOptional decides here: a non-optional property holding null or an empty
            // string is reported whether or not its metadata has a default value; non-string
            // values never match the empty-string test.
            if (!property.IsOptional && (propertyValue == null || (propertyValue as string) == string.Empty))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(property.Id.Name), string.Format(Resources.Validation_EntityPropertyRequired, property.Id.Name)));
                return;
            }

            // An optional property with no value has nothing further to check.
            if (propertyValue == null)
            {
                return;
            }

            Type propertyValueType = propertyValue.GetType();
            if (!property.PropertyType.IsAssignableFrom(propertyValueType))
            {
                // For collection properties, PropertyType is used as the element type, so the
                // value must implement ISet<T> or ICollection<T> of it; a List<int> passes for a
                // non-set int property but fails when IsSet is true.
                if (property.IsCollection)
                {
                    Type propertyEnumerable = property.IsSet ?
                        typeof(ISet<>).MakeGenericType(property.PropertyType) :
                        typeof(ICollection<>).MakeGenericType(property.PropertyType);
                    if (!propertyEnumerable.IsAssignableFrom(propertyValueType))
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(property.Id.Name), string.Format(Resources.Validation_EntityPropertyIncompatibleType, new object[] { property.Id.Name, propertyValue, propertyValueType, propertyEnumerable })));
                        return;
                    }
                }
                else
                {
                    bool isTypeConvertable = false;
                    // Non-collection values of another type pass if a TypeConverter for
                    // PropertyType accepts the source type and converts without throwing.
                    TypeConverter typeConverter = TypeDescriptor.GetConverter(property.PropertyType);
                    if (typeConverter != null && typeConverter.CanConvertFrom(propertyValueType))
                    {
                        try
                        {
                            // The converted value is discarded; the call only proves that
                            // conversion succeeds, and any exception marks the value as not
                            // convertible.
                            typeConverter.ConvertFrom(propertyValue);
                            isTypeConvertable = true;
                        }
                        catch
                        {
                            isTypeConvertable = false;
                        }
                    }
                    // An unconvertible string is still accepted when the property allows free
                    // text.
                    if (!isTypeConvertable && !(property.AllowFreeText && propertyValueType == typeof(string)))
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(property.Id.Name), string.Format(Resources.Validation_EntityPropertyIncompatibleType, new object[] { property.Id.Name, propertyValue, propertyValueType, property.PropertyType })));
                        return;
                    }
                }
                // Every value that needed a collection match or a conversion leaves here, so range
                // checks run only on values already assignable to PropertyType.
                return;
            }

            IDimValue dimValue = propertyValue as IDimValue;
            // Range checks apply only to dimensional values, and only when at least one bound is
            // set.
            if (dimValue != null && (property.MinValue != null || property.MaxValue != null))
            {
                DimValue dimPropertyValue = new DimValue(dimValue);

                // Both flags are computed before the branches pick one message. Example: with only
                // Min 10 set, a value of 5 gives belowMin with no MaxValue, so the min message is
                // used; with Max 20 also set, the range message is used.
                bool belowMin = property.MinValue != null && property.MinValue.Value > dimPropertyValue;
                bool aboveMax = property.MaxValue != null && property.MaxValue.Value < dimPropertyValue;
                if(belowMin && property.MaxValue == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        CollectionHelper.GetIndexerPropertyName(property.Id.Name),
                        string.Format(
                            Resources.Validation_EntityPropertyMinViolation,
                            property.DisplayName,
                            dimPropertyValue.ConvertTo(property.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                            property.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                }
                else if(aboveMax && property.MinValue == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        CollectionHelper.GetIndexerPropertyName(property.Id.Name),
                        string.Format(
                            Resources.Validation_EntityPropertyMaxViolation,
                            property.DisplayName,
                            dimPropertyValue.ConvertTo(property.MaxValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                            property.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                }
                else if(belowMin || aboveMax)
                {
                    // Both bounds exist on this path; the value is shown in the minimum's unit
                    // whichever bound was broken.
                    validationResult.Annotations.Add(new ValidationAnnotation(
                        ObjectToValidate,
                        CollectionHelper.GetIndexerPropertyName(property.Id.Name),
                        string.Format(
                            Resources.Validation_EntityPropertyRangeViolation,
                            property.DisplayName,
                            dimPropertyValue.ConvertTo(property.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                            property.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false),
                            property.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(null), false))));
                }
            }
        }
    }
}
