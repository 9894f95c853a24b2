/*
 * Checks one layer of a stackup document and records each problem as an error annotation in a
 * ValidationResult. Validate does this only for enabled layers and calls the name check, the
 * material check and the property check, in that order; each is virtual and can be overridden. The
 * constructor looks up the layer's stack once, and the name check uses it to find duplicate names.
 * The material check may pass a library material to the compliance check, which compares that
 * material's values with the layer's. The property check sends each property defined by the layer
 * type through the single-value check.
 */
namespace Melnotro.LayerStackManager.Implementation.Validators
{
    using System.Text.RegularExpressions;
    using System.Linq;
    using Infrastructure.Collections;
    using Infrastructure.Extensions;
    using Infrastructure.Validation;
    using Melnotro.Data.Dimensional;
    using LayerSchema;
    using Properties;

    /// <summary>
    /// The layer is the object under validation. The stackup document is the context and gives
    /// access to the stackup and its stacks, and through the internal interface to the material
    /// library.
    /// </summary>
    public class LayerValidatorBase : ValidatorBase<ILayer, IStackupDocument>
    {
        /// <summary>
        /// Allows only ASCII letters, digits, space and the listed punctuation. The pattern is
        /// anchored and uses *, so an empty string matches; that is why ValidateName tests for
        /// emptiness separately.
        /// </summary>
        protected static readonly Regex LayerNameRegex = new Regex(@"^[0-9A-Za-z\x20\!\""\#\$\%\&\'\(\)\*\+\,\-\.\/\:\;\<\>\?\@\[\\\]\^_\`\{\}\~\=]*$", RegexOptions.Compiled);
        protected static readonly Regex MaterialNameRegex = new Regex(@"^[0-9A-Za-z\x20\!\""\#\$\%\&\'\(\)\*\+\,\-\.\/\:\;\<\>\?\@\[\\\]\^_\`\{\}\~\xA9\xAE\u2122\=]*$", RegexOptions.Compiled);

        public LayerValidatorBase(ILayer objectToValidate, IStackupDocument validationContext) : base(objectToValidate, validationContext)
        {
            // The stack is found by the stack id inside the layer id and cached, so later changes
            // to that id are not followed.
            Stack = ValidationContext.Stackup.Stacks.GetByKey(ObjectToValidate.LayerId.StackId);
        }

        protected IStackup Stackup => ValidationContext.Stackup;
        protected ILayerStack Stack { get; }
        /// <summary>
        /// Null when the context does not implement the internal document interface, in which case
        /// no material library is available.
        /// </summary>
        protected Services.IStackupDocumentInternal Document => ValidationContext as Services.IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            var validationResult = new ValidationResult();
            
            // A disabled layer yields an empty result.
            if (ObjectToValidate.IsEnabled)
            {
                ValidateName(validationResult);
                ValidateMaterial(validationResult);
                ValidateProperties(validationResult);
            }

            return validationResult;
        }

        protected virtual void ValidateName(ValidationResult validationResult)
        {
            // An empty name gets only the empty-name error, since the pattern would accept it.
            if (string.IsNullOrEmpty(ObjectToValidate.Name))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.Name),
                    Resources.Validation_Layer_NameEmpty,
                    ValidationSeverity.Error));
            }
            else if (!LayerNameRegex.IsMatch(ObjectToValidate.Name))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.Name),
                    Resources.Validation_Layer_NameRegex,
                    ValidationSeverity.Error));
            }

            // This runs even for an empty or invalid name. Names are compared case-insensitively
            // among the stack's layers that are not hidden. A count above one is required because
            // a visible layer matches its own name; for example, visible layers "Top" and "TOP"
            // give a count of two.
            bool isDuplicate = Stack.Layers
                .Where(x => !x.IsHidden())
                .Where(x => string.Equals(x.Name, ObjectToValidate.Name, System.StringComparison.OrdinalIgnoreCase))
                .Count() > 1;
            if (isDuplicate)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    nameof(ObjectToValidate.Name),
                    Resources.Validation_Layer_NameDuplicate,
                    ValidationSeverity.Error));
            }
        }

        protected virtual void ValidateMaterial(ValidationResult validationResult)
        {
            // The type's schema extension names the property that holds the material. Without an
            // extension or that name, no material check is made.
            ILayerTypeSchemaExtension schemaExtension = ObjectToValidate.Type.GetSchemaExtension();
            if (schemaExtension != null && !string.IsNullOrEmpty(schemaExtension.MaterialRefPropertyName))
            {
                // That name must also be a default property of the layer type, otherwise nothing
                // is checked.
                var materialRefProperty = ObjectToValidate.Type.DefaultProperties.Dictionary.GetOrDefault(schemaExtension.MaterialRefPropertyName);
                if (materialRefProperty != null)
                {
                    System.Guid? materialId = null;
                    object materialValue = ObjectToValidate.Properties.GetOrDefault(materialRefProperty.PropertyName);
                    // A library reference yields its Id and a bare Guid is used directly. Any
                    // other value, such as a plain name string, leaves materialId null and goes to
                    // the name-pattern check below.
                    switch (materialValue)
                    {
                        case ExtensibleLibraries.EntityReference materialRef:
                            materialId = materialRef.Id;
                            break;
                        case System.Guid materialGuid:
                            materialId = materialGuid;
                            break;
                    }

                    // Compliance is checked only when an id was found and the stack has
                    // LibraryCompliance set. TryGetByKey lets a missing stack fall through to the
                    // name check.
                    if (materialId != null && 
                        Stackup.Stacks.TryGetByKey(ObjectToValidate.LayerId.StackId, out ILayerStack stack) &&
                        stack.LibraryCompliance)
                    {
                        var materialLibrary = Document?.MaterialLibrary;
                        if (materialLibrary != null)
                        {
                            var material = materialLibrary.Library.GetEntity(materialId.Value);
                            if (material != null)
                            {
                                ValidateLibraryCompliance(schemaExtension, material, validationResult);
                            }
                            else
                            {
                                // The id does not resolve in the library, so no property
                                // comparison can be made.
                                validationResult.Annotations.Add(new ValidationAnnotation(
                                    ObjectToValidate,
                                    materialRefProperty.PropertyName.GetIndexerPropertyName(),
                                    Resources.Validation_Layer_MaterialNotFound,
                                    ValidationSeverity.Error));
                            }
                        }

                        // A material on the library path never gets the name-pattern check, and if
                        // no library exists nothing is reported for it.
                        return;
                    }

                    // Reached for non-reference values and for references outside a
                    // library-compliant stack. A null or empty value passes.
                    string materialName = materialValue?.ToString();
                    if (!string.IsNullOrEmpty(materialName) && !MaterialNameRegex.IsMatch(materialName))
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(
                            ObjectToValidate,
                            materialRefProperty.PropertyName.GetIndexerPropertyName(),
                            Resources.Validation_Layer_MaterialNameRegex,
                            ValidationSeverity.Error));
                    }
                }
            }
        }

        protected virtual void ValidateLibraryCompliance(
            ILayerTypeSchemaExtension layerTypeSchemaExtension,
            Melnotro.ExtensibleLibraries.IEntity material, 
            ValidationResult validationResult)
        {
            foreach (var materialProperty in material.Type.DefaultProperties)
            {
                // The first choice is the layer property named with the configured
                // imported-material prefix followed by the material property name.
                var layerPropertyName = Implementation.Document.Configuration.Config.ImportedMaterialPropertyNamePrefix + materialProperty.PropertyName;
                var layerProperty = ObjectToValidate.Type.DefaultProperties.Dictionary.GetOrDefault(layerPropertyName);
                if (layerProperty == null)
                {
                    // The fallback is an explicit map from the schema extension, unless that map
                    // is marked DoNotMap. A material property that matches no layer property is
                    // skipped.
                    IMaterialPropertyMap materialPropertyMap = layerTypeSchemaExtension?.MaterialPropertyMaps?.Dictionary.GetOrDefault(materialProperty.PropertyName);
                    if (materialPropertyMap != null && !materialPropertyMap.DoNotMap)
                    {
                        layerPropertyName = materialPropertyMap.LayerPropertyName;
                        layerProperty = ObjectToValidate.Type.DefaultProperties.Dictionary.GetOrDefault(layerPropertyName);
                    }
                }

                if (layerProperty != null)
                {
                    var layerPropertyValue = ObjectToValidate.Properties.GetOrDefault(layerProperty.PropertyName);
                    var materialPropertyValue = material.Properties.GetOrDefault(materialProperty.PropertyName);
                    // Two length values count as equal when they differ by less than 0.0005 mil.
                    // For example, 1.2 mil on the material and 1.2003 mil on the layer differ by
                    // 0.0003 mil and pass. Values of any other kind must pass object.Equals.
                    bool isDimValuePropertiesEqual = 
                        materialPropertyValue is IDimValue lhs && 
                        layerPropertyValue is IDimValue rhs && 
                        lhs.DimUnit.Dimension == Dimension.Length && 
                        rhs.DimUnit.Dimension == Dimension.Length &&
                        (new DimValue(rhs) - new DimValue(lhs)).Abs() < 0.0005 * Length.Mil;

                    if (!isDimValuePropertiesEqual && !object.Equals(layerPropertyValue, materialPropertyValue))
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(
                            ObjectToValidate,
                            layerProperty.PropertyName.GetIndexerPropertyName(),
                            string.Format(Resources.Validation_Layer_MaterialPropertyMismatch, layerProperty.ActualDisplayName, layerPropertyValue, materialPropertyValue),
                            ValidationSeverity.Error));
                    }
                }
            }
        }

        protected virtual void ValidateProperties(ValidationResult validationResult)
        {
            // Defined names are collected so that leftover keys in the layer's property bag can be
            // reported.
            var validatedPropertyNames = new System.Collections.Generic.HashSet<string>();
            foreach (var propertyDefinition in ObjectToValidate.Type.DefaultProperties)
            {
                var propertyValue = ObjectToValidate.Properties.GetOrDefault(propertyDefinition.PropertyName);
                // Every defined property is checked even when the layer holds no value for it, so
                // a missing required property is caught.
                ValidatePropertyValue(propertyValue, propertyDefinition, validationResult);
                validatedPropertyNames.Add(propertyDefinition.PropertyName);
            }

            // Each key on the layer that its type does not define gets a not-defined error.
            var unknownProperties = ObjectToValidate.Properties.Keys.Except(validatedPropertyNames);
            foreach (var propertyName in unknownProperties)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    propertyName.GetIndexerPropertyName(),
                    string.Format(Resources.Validation_Layer_PropertyNotDefined, propertyName),
                    ValidationSeverity.Error));
            }
        }

        /// <summary>
        /// Checks one value in three stages: required, type, then range. The first stage that fails
        /// reports its error, and the later stages are skipped.
        /// </summary>
        protected virtual void ValidatePropertyValue(object propertyValue, ExtensibleLibraries.IPropertyMetadata property, ValidationResult validationResult)
        {
            // if required -> report error if null or empty
            if (!property.IsOptional && (propertyValue is null || (propertyValue is string str && string.IsNullOrEmpty(str))))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    property.PropertyName.GetIndexerPropertyName(),
                    string.Format(Resources.Validation_Layer_PropertyRequired, property.ActualDisplayName),
                    ValidationSeverity.Error));
                return;
            }

            // An optional property that is null passes without further checks.
            if (propertyValue != null)
            {
                // if type not matching -> report error
                var valueType = propertyValue.GetType();

                if (!property.PropertyType.IsAssignableFrom(valueType))
                {
                    if (property.IsCollection)
                    {
                        // A collection property may hold an ISet<T> when IsSet is true, or an
                        // ICollection<T> otherwise, with T the declared type. For example, a
                        // List<T> passes only when IsSet is false.
                        var collectionType = property.IsSet
                            ? typeof(System.Collections.Generic.ISet<>).MakeGenericType(property.PropertyType)
                            : typeof(System.Collections.Generic.ICollection<>).MakeGenericType(property.PropertyType);
                        if (!(collectionType.IsAssignableFrom(valueType)))
                        {
                            validationResult.Annotations.Add(new ValidationAnnotation(
                                ObjectToValidate,
                                property.PropertyName.GetIndexerPropertyName(),
                                string.Format(Resources.Validation_Layer_PropertyIncompatibleType, property.ActualDisplayName, propertyValue, valueType, collectionType),
                                ValidationSeverity.Error));
                        }
                    }
                    else if (!property.AllowFreeText || valueType != typeof(string))
                    {
                        // A non-collection value of the wrong type is accepted only if it is a
                        // string and the property allows free text. Such a string is never
                        // range-checked.
                        validationResult.Annotations.Add(new ValidationAnnotation(
                            ObjectToValidate,
                            property.PropertyName.GetIndexerPropertyName(),
                            string.Format(Resources.Validation_Layer_PropertyIncompatibleType, property.ActualDisplayName, propertyValue, valueType, property.PropertyType),
                            ValidationSeverity.Error));
                    }
                }
                else
                {
                    // if values out of range -> report error
                    if (propertyValue is IDimValue dimValue && (property.MinValue.HasValue || property.MaxValue.HasValue))
                    {
                        // Range limits apply only to dimensional values that already match the
                        // declared type, and only when a minimum or maximum exists.
                        var value = new DimValue(dimValue);
                        bool valueTooSmall = property.MinValue.HasValue && property.MinValue.Value > value;
                        bool valueTooLarge = property.MaxValue.HasValue && property.MaxValue.Value < value;
                        // The message depends on which bounds exist: when both are set, either
                        // violation gives the range message. For example, with min 2 mil, max 10
                        // mil and value 1 mil, the value is too small, but a max exists, so the
                        // third branch reports it.
                        if (valueTooSmall && !property.MaxValue.HasValue)
                        {
                            // The value is shown converted to the bound's unit so that it reads in
                            // the same unit as the limit.
                            validationResult.Annotations.Add(new ValidationAnnotation(
                                ObjectToValidate,
                                property.PropertyName.GetIndexerPropertyName(),
                                string.Format(
                                    Resources.Validation_Layer_PropertyMinViolation, 
                                    property.ActualDisplayName, 
                                    value.ConvertTo(property.MinValue.Value.DimUnitId).ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences()),
                                    property.MinValue.Value.ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences())),
                                ValidationSeverity.Error));
                        }
                        else if (valueTooLarge && !property.MinValue.HasValue)
                        {
                            validationResult.Annotations.Add(new ValidationAnnotation(
                                ObjectToValidate,
                                property.PropertyName.GetIndexerPropertyName(),
                                string.Format(
                                    Resources.Validation_Layer_PropertyMaxViolation,
                                    property.ActualDisplayName,
                                    value.ConvertTo(property.MaxValue.Value.DimUnitId).ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences()),
                                    property.MaxValue.Value.ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences())),
                                ValidationSeverity.Error));
                        }
                        else if (valueTooSmall || valueTooLarge)
                        {
                            // Here both bounds exist, and the value is shown in the minimum's
                            // unit.
                            validationResult.Annotations.Add(new ValidationAnnotation(
                                ObjectToValidate,
                                property.PropertyName.GetIndexerPropertyName(),
                                string.Format(
                                    Resources.Validation_Layer_PropertyRangeViolation,
                                    property.ActualDisplayName,
                                    value.ConvertTo(property.MinValue.Value.DimUnitId).ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences()),
                                    property.MinValue.Value.ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences()),
                                    property.MaxValue.Value.ToString(formatPreferences: DimPreferences.CreateAsIsUnitPreferences())),
                                ValidationSeverity.Error));
                        }
                    }
                }
            }
        }
    }
}
