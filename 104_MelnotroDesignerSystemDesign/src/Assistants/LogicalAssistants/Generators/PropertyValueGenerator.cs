/*
 * Provides value generation for one property, read and written through an accessor built from a
 * projection. A current value the property's validator accepts is kept. Otherwise a new value is
 * generated from the prefix, suffix and start index supplied by overridable hooks, then written
 * back. Subclasses implement only the three-argument GenerateValue, which decides how those parts
 * combine.
 */
using System;
using System.Linq.Expressions;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal abstract class PropertyValueGenerator<TObject, TProperty> : BaseGenerator<TObject>
    {
        private readonly PropertyAccessor<TObject, TProperty> propertyAccessor;
        private readonly BasePropertyValidator<TObject, TProperty> propertyValidator;

        /// <summary>
        /// Counting starts here unless GetStartIndex is overridden; changing it affects later
        /// generations only.
        /// </summary>
        internal int StartIndex { get; set; } = 1;

        internal PropertyValueGenerator(Expression<Func<TObject, TProperty>> projection, IPropertyAccessorProvider propertyAccessorProvider, IValidationService validationService)
        {
            propertyAccessor = propertyAccessorProvider.GetAccessor(projection);
            propertyValidator = validationService.GetValidator(propertyAccessor);
        }

        protected virtual TProperty GetDefaultPrefix(TObject obj)
        {
            return default(TProperty);
        }

        protected virtual TProperty GetDefaultSuffix(TObject obj)
        {
            return default(TProperty);
        }

        protected virtual int GetStartIndex(TObject obj)
        {
            return StartIndex;
        }

        internal TProperty GetPropertyValue(TObject obj)
        {
            return propertyAccessor.GetValue(obj);
        }

        internal void SetPropertyValue(TObject obj, TProperty value)
        {
            propertyAccessor.SetValue(obj, value);
        }

        internal bool IsValidValue(TObject obj, TProperty value)
        {
            // When there is no validator, every value counts as valid, so GenerateAndSetValue
            // never replaces an existing value.
            return propertyValidator?.CanSetValue(obj, value, false) ?? true;
        }

        internal TProperty GenerateValue(TObject obj)
        {
            TProperty prefix = GetDefaultPrefix(obj);
            TProperty suffix = GetDefaultSuffix(obj);
            return GenerateValue(obj, prefix, suffix);
        }

        internal abstract TProperty GenerateValue(TObject obj, TProperty prefix, TProperty suffix);

        internal override void GenerateAndSetValue(TObject obj)
        {
            // A value that is already valid is kept, so running the generator again leaves
            // accepted values unchanged.
            TProperty property = GetPropertyValue(obj);
            if (IsValidValue(obj, property))
            {
                return;
            }

            TProperty value = GenerateValue(obj);
            SetPropertyValue(obj, value);
        }
    }
}
