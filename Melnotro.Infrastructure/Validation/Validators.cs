using System;
using System.Linq;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Infrastructure.Validation
{
    public interface IValidator
    {
        IValidationResult Validate();
    }

    public interface IValidator<in T> : IValidator
    {
    }

    public interface IValidator<in T, in TContext> : IValidator
    {
    }

    /// <summary>
    /// A validator of one object.
    /// </summary>
    public abstract class ValidatorBase<T> : IValidator<T>
    {
        protected ValidatorBase(T objectToValidate)
        {
            ObjectToValidate = objectToValidate;
        }

        public T ObjectToValidate { get; }

        public abstract IValidationResult Validate();
    }

    /// <summary>
    /// A validator of one object in a context (such as the document or data context it belongs to).
    /// </summary>
    public abstract class ValidatorBase<T, TContext> : ValidatorBase<T>, IValidator<T, TContext>
    {
        protected ValidatorBase(T objectToValidate, TContext validationContext)
            : base(objectToValidate)
        {
            ValidationContext = validationContext;
        }

        public TContext ValidationContext { get; }
    }

    public interface IValidatorProvider
    {
        /// <summary>The validator registered for T (by name when given), or null.</summary>
        IValidator GetValidatorFor<T>(T objectToValidate, string name = null);

        /// <summary>The validator registered for T in TContext (by name when given), or null.</summary>
        IValidator GetValidatorFor<T, TContext>(T objectToValidate, TContext validationContext, string name = null);
    }

    /// <summary>
    /// Gives validators registered as IValidator&lt;T&gt; or IValidator&lt;T, TContext&gt;, created
    /// with the object (constructor parameter objectToValidate) and context (validationContext).
    /// When nothing is registered for the declared type, the types of the object itself are tried.
    /// </summary>
    public class ValidatorProvider : IValidatorProvider
    {
        public ValidatorProvider(IDIContainer container)
        {
            Container = container.CreateChildContainer();
            Container.Configure(config => config.RegisterInstance<IValidatorProvider>(this, LifetimePolicy.External));
        }

        protected IDIContainer Container { get; }

        public void Configure(Action<IContainerConfiguration> configuration) => Container.Configure(configuration);

        public IValidator GetValidatorFor<T>(T objectToValidate, string name = null) =>
            Find(typeof(T), objectToValidate, t => typeof(IValidator<>).MakeGenericType(t), name,
                new CtorParameterOverride("objectToValidate", objectToValidate));

        public IValidator GetValidatorFor<T, TContext>(T objectToValidate, TContext validationContext, string name = null) =>
            Find(typeof(T), objectToValidate, t => typeof(IValidator<,>).MakeGenericType(t, typeof(TContext)), name,
                new CtorParameterOverride("objectToValidate", objectToValidate),
                new CtorParameterOverride("validationContext", validationContext));

        private IValidator Find(Type declaredType, object objectToValidate, Func<Type, Type> validatorType, string name, params CtorParameterOverride[] overrides)
        {
            if (objectToValidate == null)
                return null;
            var candidates = new[] { declaredType }
                .Concat(TypeAndBases(objectToValidate.GetType()))
                .Concat(objectToValidate.GetType().GetInterfaces())
                .Distinct();
            foreach (var type in candidates)
            {
                var serviceType = validatorType(type);
                if (Container.IsRegistered(serviceType, name))
                    return (IValidator)Container.Resolve(serviceType, name, overrides);
            }
            return null;
        }

        private static System.Collections.Generic.IEnumerable<Type> TypeAndBases(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                yield return t;
        }
    }
}
