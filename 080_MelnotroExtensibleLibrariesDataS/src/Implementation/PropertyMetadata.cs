/*
 * Holds editable, change-notifying metadata for extension properties, keyed collections of that
 * metadata, and validators for a data context. PropertyMetadata sends each setter through
 * SetAndNotify and exposes itself through two interfaces. Through IPropertyDefinition, the
 * dimension registered for the property's CLR type takes priority over the stored one.
 * DataContextValidator walks types, type extensions, entities and entity extensions in that order
 * and merges the results of per-item validators obtained from a provider. EntityExtensionValidator
 * checks an entity extension's ids and resolves its type extension from the context. It then
 * checks each declared property for presence, type compatibility and range, and flags stored
 * values that no declared property covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Validation;
using Melnotro.Data.Dimensional;




namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
	#region Property metadata
	/// <summary>
	/// Id and Source are fixed at construction, while every other scalar is settable and raises its
	/// own property name through SetAndNotify so bound observers see edits; the setters here do not
	/// consult IsMetadataReadOnly.
	/// </summary>
	internal class PropertyMetadata : ObservableObject, IPropertyMetadata, IPropertyDefinition
	{
		private bool isMetadataReadOnly;
		private string propertyName;
		private LString displayName;
		private LString description;
		private int defaultOrdering;
		private Type propertyType;
		private bool isEnum;
		private bool isOptional;
		private bool isCollection;
		private bool isSet;
		private bool isReadOnly;
		private bool allowFreeText;
		private Guid? extensibleTypeId;
		private Dimension? dimension;
		private DimUnitPreferences dimUnitPreferences;
		private DimValue? minValue;
		private DimValue? maxValue;
		private object defaultValue;

		/// <summary>
		/// Both collections are get-only and created once per instance, so callers change their
		/// contents instead of replacing them, and subscriptions to them stay attached for the
		/// object's lifetime.
		/// </summary>
		public ObservableList<DSEnumValue> EnumValues { get; } = new ObservableList<DSEnumValue>();
		public ObservableDictionary<string, object> LinkedObjects { get; } = new ObservableDictionary<string, object>();


		public PropertyMetadata(PropertyId id, string source)
		{
			Id = id;
			Source = source;
			// PropertyName starts as the identity name, so a new instance reports IsRenamed as
			// false until PropertyName is edited.
			PropertyName = id.Name;
		}


		public PropertyId Id { get; }

		public string Source { get; }

		public bool IsMetadataReadOnly
		{
			get { return isMetadataReadOnly; }
			set { SetAndNotify(ref isMetadataReadOnly, value, nameof(IsMetadataReadOnly)); }
		}

		public string PropertyName
		{
			get { return propertyName; }
			set { SetAndNotify(ref propertyName, value, nameof(PropertyName)); }
		}

		public LString DisplayName
		{
			get { return displayName; }
			set { SetAndNotify(ref displayName, value, nameof(DisplayName)); }
		}

		public LString Description
		{
			get { return description; }
			set { SetAndNotify(ref description, value, nameof(Description)); }
		}

		public int DefaultOrdering
		{
			get { return defaultOrdering; }
			set { SetAndNotify(ref defaultOrdering, value, nameof(DefaultOrdering)); }
		}

		public Type PropertyType
		{
			get { return propertyType; }
			set { SetAndNotify(ref propertyType, value, nameof(PropertyType)); }
		}

		public bool IsEnum
		{
			get { return isEnum; }
			set { SetAndNotify(ref isEnum, value, nameof(IsEnum)); }
		}

		public bool IsOptional
		{
			get { return isOptional; }
			set { SetAndNotify(ref isOptional, value, nameof(IsOptional)); }
		}

		public bool IsCollection
		{
			get { return isCollection; }
			set { SetAndNotify(ref isCollection, value, nameof(IsCollection)); }
		}

		public bool IsSet
		{
			get { return isSet; }
			set { SetAndNotify(ref isSet, value, nameof(IsSet)); }
		}

		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set { SetAndNotify(ref isReadOnly, value, nameof(IsReadOnly)); }
		}

		public bool AllowFreeText
		{
			get { return allowFreeText; }
			set { SetAndNotify(ref allowFreeText, value, nameof(AllowFreeText)); }
		}

		public Guid? ExtensibleTypeId
		{
			get { return extensibleTypeId; }
			set { SetAndNotify(ref extensibleTypeId, value, nameof(ExtensibleTypeId)); }
		}

		public Dimension? Dimension
		{
			get { return dimension; }
			set { SetAndNotify(ref dimension, value, nameof(Dimension)); }
		}

		public DimUnitPreferences DimUnitPreferences
		{
			get { return dimUnitPreferences; }
			set { SetAndNotify(ref dimUnitPreferences, value, nameof(DimUnitPreferences)); }
		}

		public DimValue? MinValue
		{
			get { return minValue; }
			set { SetAndNotify(ref minValue, value, nameof(MinValue)); }
		}

		public DimValue? MaxValue
		{
			get { return maxValue; }
			set { SetAndNotify(ref maxValue, value, nameof(MaxValue)); }
		}

		public object DefaultValue
		{
			get { return defaultValue; }
			set { SetAndNotify(ref defaultValue, value, nameof(DefaultValue)); }
		}

		/// <summary>
		/// Goes through the explicit IPropertyDefinition path and casts its result to string;
		/// ToString returns this same value.
		/// </summary>
		public string ActualDisplayName => (string)((IPropertyDefinition)this).GetActualDisplayName();

		/// <summary>
		/// Uses ordinal, case-sensitive string comparison between the fixed identity name and the
		/// editable name; Id.Name "Width" with PropertyName "width" counts as renamed.
		/// </summary>
		public bool IsRenamed => Id.Name != PropertyName;


		public override string ToString()
		{
			return ActualDisplayName;
		}


		#region IPropertyMetadata implementation
		/// <summary>
		/// Returns the same observable instance typed as a read-only dictionary, so interface
		/// consumers see live contents but get no mutating members through this view.
		/// </summary>
		IReadOnlyDictionary<string, object> IPropertyMetadata.LinkedObjects => LinkedObjects;		
		#endregion

		#region IPropertyDefinition implementation
		IDimUnitPreferences IPropertyDefinition.DimUnitPreferences => DimUnitPreferences;

		IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;

		/// <summary>
		/// A descriptor registered for PropertyType overrides the stored Dimension, so this value
		/// and the public Dimension property can differ; the stored value is used only for types
		/// with no descriptor.
		/// </summary>
		Dimension? IPropertyDefinition.Dimension
		{
			get
			{
				var descriptor = DimUnitRepository.DescriptorsByType.GetOrDefault(PropertyType);
				if (descriptor == null)
				{
					return Dimension;
				}
				return descriptor.Dimension;
			}
		}
		#endregion
	}
	#endregion Property metadata

	#region Property collections
	/// <summary>
	/// Keys on Id.Name rather than PropertyName, so renaming a property never changes its key in
	/// this collection; TypeExtension records the owning extension.
	/// </summary>
	internal class TypeExtensionPropertyCollection : ObservableHashedCollection<string, PropertyMetadata>
	{
		public TypeExtensionMetadata TypeExtension { get; }


		public TypeExtensionPropertyCollection(TypeExtensionMetadata typeExtension)
			: base(x => x.Id.Name)
		{
			TypeExtension = typeExtension;
		}
	}


	/// <summary>
	/// Same keying on the immutable Id.Name as the type-extension collection, with Type recording
	/// the owning type.
	/// </summary>
	internal class TypePropertyCollection : ObservableHashedCollection<string, PropertyMetadata>
	{
		public TypeMetadata Type { get; }


		public TypePropertyCollection(TypeMetadata type)
			: base(x => x.Id.Name)
		{
			Type = type;
		}
	}

	#endregion Property collections

	#region Data context validator
	internal class DataContextValidator : ValidatorBase<DataContext>
	{
		protected IValidatorProvider ValidatorProvider { get; }


		public DataContextValidator(DataContext objectToValidate, IValidatorProvider validatorProvider)
			: base(objectToValidate)
		{
			ValidatorProvider = validatorProvider;
		}


		/// <summary>
		/// Annotations from every item are merged into one result instead of stopping at the first
		/// failing item, so a single call reports all problems in the context.
		/// </summary>
		public override IValidationResult Validate()
		{
			var result = new ValidationResult();
			foreach (var type in ObjectToValidate.Types)
			{
				ValidateType(type, result);
			}
			foreach (var typeExtension in ObjectToValidate.TypeExtensions)
			{
				ValidateTypeExtension(typeExtension, result);
			}
			foreach (var entity in ObjectToValidate.Entities)
			{
				ValidateEntity(entity, result);
			}
			foreach (var entityExtension in ObjectToValidate.EntityExtensions)
			{
				ValidateEntityExtension(entityExtension, result);
			}
			return result;
		}


		public void ValidateType(TypeMetadata type, ValidationResult validationResult)
		{
			// The validator is looked up for the item together with the whole context; when the
			// provider returns null, the item adds nothing to the result. The other three
			// Validate* methods follow this same pattern.
			var nestedResult = ValidatorProvider.GetValidatorFor<TypeMetadata, DataContext>(type, ObjectToValidate)?.Validate();
			if (nestedResult != null)
			{
				validationResult.Merge(nestedResult);
			}
		}


		public void ValidateTypeExtension(TypeExtensionMetadata typeExtension, ValidationResult validationResult)
		{
			var nestedResult = ValidatorProvider.GetValidatorFor<TypeExtensionMetadata, DataContext>(typeExtension, ObjectToValidate)?.Validate();
			if (nestedResult != null)
			{
				validationResult.Merge(nestedResult);
			}
		}


		public void ValidateEntity(Entity entity, ValidationResult validationResult)
		{
			var nestedResult = ValidatorProvider.GetValidatorFor<Entity, DataContext>(entity, ObjectToValidate)?.Validate();
			if (nestedResult != null)
			{
				validationResult.Merge(nestedResult);
			}
		}


		public void ValidateEntityExtension(EntityExtension entityExtension, ValidationResult validationResult)
		{
			var nestedResult = ValidatorProvider.GetValidatorFor<EntityExtension, DataContext>(entityExtension, ObjectToValidate)?.Validate();
			if (nestedResult != null)
			{
				validationResult.Merge(nestedResult);
			}
		}
	}
	#endregion Data context validator

	#region Entity extension validator
	internal class EntityExtensionValidator : ValidatorBase<EntityExtension, DataContext>
	{
		public EntityExtensionValidator(EntityExtension objectToValidate, DataContext validationContext)
			: base(objectToValidate, validationContext)
		{ }


		public override IValidationResult Validate()
		{
			// The result carries the data context so annotations can be interpreted against it.
			var result = new ValidationResult<DataContext>(ValidationContext);

			// These id checks are independent, so one entity extension can collect several
			// annotations; only a non-empty TypeExtensionId leads on to the property checks.
			if (ObjectToValidate.Id.Equals(Guid.Empty))
			{
				result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(EntityExtension.Id), Properties.Resources.Validation_EntityExtensionIdEmpty));
			}
			if (ObjectToValidate.Id.EntityId.Equals(Guid.Empty))
			{
				result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(EntityExtension.Id), Properties.Resources.Validation_EntityExtensionEntityIdEmpty));
			}
			if (ObjectToValidate.Id.TypeExtensionId.Equals(Guid.Empty))
			{
				result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(EntityExtension.Id), Properties.Resources.Validation_EntityTypeExtensionIdEmpty));
			}
			else
			{
				// A type extension id that does not resolve in the context adds one annotation and
				// skips all property checks.
				var typeExtension = ValidationContext.TypeExtensions.Dictionary.GetOrDefault(ObjectToValidate.Id.TypeExtensionId);
				if (typeExtension == null)
				{
					result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "TypeExtensionId", String.Format(Properties.Resources.Validation_EntityTypeExtensionNotFound, ObjectToValidate.Id.TypeExtensionId)));
				}
				else
				{
					// Collects every declared property id, whatever its check outcome, so the
					// stored values left over afterwards are exactly the undeclared ones.
					var definedProperties = new HashSet<PropertyId>();									
					foreach (var expectedProperty in typeExtension.Properties)
					{
						// An absent key and a stored null both give null here and are treated
						// alike below.
						var actualValue = ObjectToValidate.Properties.GetOrDefault(expectedProperty.Id);
						var requiredMissing = false;
						// A property is required only when it is not optional and has no default.
						// An empty string counts as missing, so "" on a required property adds the
						// required annotation and skips the type check.
						if (!expectedProperty.IsOptional && expectedProperty.DefaultValue == null)
						{
							if (actualValue == null || actualValue is string && String.IsNullOrEmpty((string)actualValue))
							{
								result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(expectedProperty.Id.Name), String.Format(Properties.Resources.Validation_EntityPropertyRequired, expectedProperty.Id.Name)));
								requiredMissing = true;
							}
						}
						// Nulls on optional or defaulted properties skip type and range checks
						// entirely.
						if (!requiredMissing && actualValue != null)
						{
							var actualType = actualValue.GetType();
							// When the value is not directly assignable, a TypeDescriptor
							// converter is tried with a real conversion whose result is discarded;
							// any exception marks it incompatible. For example, "12" for an int
							// property converts and passes, while "abc" throws and fails.
							if (!expectedProperty.PropertyType.IsAssignableFrom(actualType))
							{
								var compatibleType = false;
								var converter = System.ComponentModel.TypeDescriptor.GetConverter(expectedProperty.PropertyType);
								if (converter != null && converter.CanConvertFrom(actualType))
								{
									try
									{
										converter.ConvertFrom(actualValue);
										compatibleType = true;
									}
									catch
									{
										compatibleType = false;
									}
								}
								// A failed or impossible conversion is still accepted when the
								// value is a string and the property allows free text; otherwise
								// an incompatible-type annotation is added.
								if (!compatibleType && (!expectedProperty.AllowFreeText || actualType != typeof(string)))
								{
									result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(expectedProperty.Id.Name), String.Format(Properties.Resources.Validation_EntityPropertyIncompatibleType, expectedProperty.Id.Name, actualValue, actualType, expectedProperty.PropertyType)));
								}
							}
							else
							{
								// Range checks run only for directly assignable values that
								// implement IDimValue and when at least one bound is set, so
								// converted or free-text values are never range-checked.
								var actualDimValue = actualValue as IDimValue;
								if (actualDimValue != null && (expectedProperty.MinValue != null || expectedProperty.MaxValue != null))
								{
									var actualDimValueValue = new DimValue(actualDimValue);
									var minViolation = expectedProperty.MinValue != null && expectedProperty.MinValue.Value > actualDimValueValue;
									var maxViolation = expectedProperty.MaxValue != null && expectedProperty.MaxValue.Value < actualDimValueValue;
									// With only a minimum set, the min message is used; with only
									// a maximum, the max message; with both set and either
									// exceeded, the range message shows both bounds. For example,
									// min 10 mm, no max, and value 5 mm gives the min message. The
									// actual value is converted to the bound's unit for display.
									if (minViolation && expectedProperty.MaxValue == null)
									{
										result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(expectedProperty.Id.Name),
											String.Format(Properties.Resources.Validation_EntityPropertyMinViolation, expectedProperty.DisplayName, actualDimValueValue.ConvertTo(expectedProperty.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false), expectedProperty.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false))
											));
									}
									else if (maxViolation && expectedProperty.MinValue == null)
									{
										result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(expectedProperty.Id.Name),
											String.Format(Properties.Resources.Validation_EntityPropertyMaxViolation, expectedProperty.DisplayName, actualDimValueValue.ConvertTo(expectedProperty.MaxValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false), expectedProperty.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false))
											));
									}
									else if (minViolation || maxViolation)
									{
										result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(expectedProperty.Id.Name),
											String.Format(Properties.Resources.Validation_EntityPropertyRangeViolation, expectedProperty.DisplayName, actualDimValueValue.ConvertTo(expectedProperty.MinValue.Value.DimUnitId).ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false), expectedProperty.MinValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false), expectedProperty.MaxValue.Value.ToString(null, DimPreferences.CreateAsIsUnitPreferences(), false))
											));
									}
								}
							}
						}
						definedProperties.Add(expectedProperty.Id);				
					}
					// Except yields each stored key not among the declared ids, and each one gets
					// a not-defined annotation.
					foreach (var undefinedProperty in ObjectToValidate.Properties.Keys.Except(definedProperties))
					{
						result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, CollectionHelper.GetIndexerPropertyName(undefinedProperty), String.Format(Properties.Resources.Validation_EntityPropertyNotDefined, undefinedProperty)));
					}
				}
			}

			return result;
		}
		
	}
	#endregion Entity extension validator
}
