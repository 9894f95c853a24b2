using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Melnotro.Infrastructure.ObjectPropertyAccession;

namespace Melnotro.Infrastructure.Validators
{
    /// <summary>Checks a value before it is set to a property.</summary>
    public interface IPropertyValidator
    {
        string PropertyName { get; }
        Type ObjectType { get; }
    }

    /// <summary>Checks a value before it is set to one property of <typeparamref name="TObject"/>.</summary>
    public abstract class BasePropertyValidator<TObject, TProperty> : IPropertyValidator
    {
        protected BasePropertyValidator(PropertyAccessor<TObject, TProperty> accessor)
        {
            Accessor = accessor;
        }

        protected PropertyAccessor<TObject, TProperty> Accessor { get; }

        /// <summary>The value of the validated property of <paramref name="obj"/>.</summary>
        protected TProperty GetValue(TObject obj) => Accessor.GetValue(obj);

        public string PropertyName => Accessor.PropertyName;

        public Type ObjectType => typeof(TObject);

        /// <summary>False (or a <see cref="ValidationException"/> when <paramref name="throwException"/>) when the value may not be set.</summary>
        public abstract bool CanSetValue(TObject obj, TProperty value, bool throwException);
    }

    /// <summary>The property validators of a document model, looked up by object type and property.</summary>
    public interface IValidationService
    {
        void Initialize(ValidationServiceInitializerBase initializer);
        void AddValidator(IPropertyValidator validator);
        BasePropertyValidator<TObject, TProperty> GetValidator<TObject, TProperty>(PropertyAccessor<TObject, TProperty> accessor);
        /// <summary>Throws a <see cref="ValidationException"/> when a validator of the property rejects the value.</summary>
        bool CanSetValue<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection);
    }

    [Export(typeof(IValidationService))]
    public class ValidationService : IValidationService
    {
        private readonly List<IPropertyValidator> validators = new List<IPropertyValidator>();

        [Import(AllowDefault = true)]
        private IPropertyAccessorProvider propertyAccessorProvider;

        public void Initialize(ValidationServiceInitializerBase initializer)
        {
            validators.Clear();
            initializer.Run(this, propertyAccessorProvider ?? new PropertyAccessorProvider());
        }

        public void AddValidator(IPropertyValidator validator) => validators.Add(validator);

        /// <summary>The validator of the property declared for <typeparamref name="TObject"/> or one of its base types.</summary>
        public BasePropertyValidator<TObject, TProperty> GetValidator<TObject, TProperty>(PropertyAccessor<TObject, TProperty> accessor)
            => FindValidators<TObject, TProperty>(accessor.PropertyName).FirstOrDefault();

        public bool CanSetValue<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection)
        {
            var name = new PropertyAccessor<TObject, TProperty>(projection).PropertyName;
            return FindValidators<TObject, TProperty>(name).All(v => v.CanSetValue(obj, value, true));
        }

        private IEnumerable<BasePropertyValidator<TObject, TProperty>> FindValidators<TObject, TProperty>(string propertyName)
            => validators.Where(v => v.PropertyName == propertyName && v.ObjectType.IsAssignableFrom(typeof(TObject)))
                .OfType<BasePropertyValidator<TObject, TProperty>>();
    }

    /// <summary>Registers the validators of a document model in a <see cref="ValidationService"/>.</summary>
    public abstract class ValidationServiceInitializerBase
    {
        /// <summary>Null, empty and white-space strings are empty.</summary>
        public static readonly Func<string, bool> DefaultIsEmptyStringMethod = string.IsNullOrWhiteSpace;

        /// <summary>Strings are the same when equal ignoring case and surrounding white space.</summary>
        public static readonly Func<string, string, bool> DefaultIsSameStringsMethod =
            (a, b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        public abstract void Run(ValidationService validationService, IPropertyAccessorProvider propertyAccessorProvider);
    }
}
