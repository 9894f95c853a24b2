using System;
using Autofac;
using Autofac.Builder;
using MELMELIA.Common.Container;

namespace MELMELIA.DI
{
    public static class ActivationNotifierRegistrationExtensions
    {
        /// <summary>
        /// Registers an <see cref="IActivationNotifier{T}"/> that the registration of T calls with
        /// each instance it creates; the caller sets its lifetime.
        /// </summary>
        public static IRegistrationBuilder<ActivationNotifier<T>, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterNotifier<T>(this ContainerBuilder builder)
        {
            return builder.RegisterType<ActivationNotifier<T>>().As<IActivationNotifier<T>>();
        }
    }

    /// <summary>Raises <see cref="Activated"/> for each instance passed to <see cref="OnCreated"/>.</summary>
    public class ActivationNotifier<T> : IActivationNotifier<T>
    {
        public event EventHandler<ActivatedEventArgs<T>> Activated;

        public void OnCreated(T instance)
        {
            Activated?.Invoke(this, new ActivatedEventArgs<T>(instance));
        }
    }
}
