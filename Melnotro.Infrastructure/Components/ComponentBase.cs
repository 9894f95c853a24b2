using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;

namespace Melnotro.Infrastructure.Components
{
    /// <summary>
    /// A pluggable part of an application, loaded by its <see cref="ComponentId"/>.
    /// </summary>
    public interface IComponent : IDisposable
    {
        /// <summary>The component that loaded this one; null for a component created standalone.</summary>
        IComponent Owner { get; }
        IEnumerable<IComponent> Dependencies { get; }
        /// <summary>The loader that gives this component the components it uses.</summary>
        IComponentLoader ComponentLoader { get; }
    }

    /// <summary>
    /// Gives the component's own container to code that works with it directly.
    /// </summary>
    public interface IComponentInternal
    {
        IDIContainer ComponentContainer { get; }
    }

    /// <summary>
    /// Base of components. A component has its own container, a child of the container of its
    /// owner (or of a standalone container), in which it is registered as IComponent, as
    /// TComponent and as its own class. Derived constructors call <see cref="InitializeComponent"/>.
    /// </summary>
    public abstract class ComponentBase<TComponent> : IComponent, IComponentInternal where TComponent : class
    {
        private readonly IDIContainer parentContainer;
        private IComponentLoader componentLoader;
        private bool disposed;

        protected ComponentBase(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
        {
            Owner = owner;
            this.parentContainer = parentContainer;
            Dependencies = (dependencies ?? Enumerable.Empty<IComponent>()).ToList();
        }

        public IComponent Owner { get; }

        public IEnumerable<IComponent> Dependencies { get; }

        public IComponentLoader ComponentLoader => componentLoader ?? (componentLoader = ComponentContainer?.TryResolve<IComponentLoader>());

        /// <summary>The features this component brings.</summary>
        public FeaturesProvider DefaultFeaturesProvider { get; } = new FeaturesProvider();

        protected IDIContainer ComponentContainer { get; private set; }

        /// <summary>What the host gives the component; null when it runs on its own.</summary>
        public Hosting.IComponentHostingProvider ComponentHostingProvider => ComponentContainer?.TryResolve<Hosting.IComponentHostingProvider>();

        /// <summary>The component as its definition names it: "Name {id}", else its class.</summary>
        public string ComponentDescriptor
        {
            get
            {
                var definition = GetType().Assembly.GetCustomAttributes(typeof(ComponentDefinitionAttribute), false)
                    .Cast<ComponentDefinitionAttribute>().FirstOrDefault(d => d.ComponentType == GetType());
                return definition == null ? GetType().FullName : $"{definition.Name ?? GetType().Name} {{{definition.Id}}}";
            }
        }

        IDIContainer IComponentInternal.ComponentContainer => ComponentContainer;

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Creates the component container, registers the component in it and lets the derived
        /// class add its registrations.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            if (IsInitialized)
                return;
            var parent = parentContainer ?? CreateStandaloneContainer();
            ComponentContainer = parent.CreateChildContainer();
            componentLoader = ComponentContainer.TryResolve<IComponentLoader>();
            ComponentContainer.Configure(config =>
            {
                config.RegisterInstance<IComponent>(this, LifetimePolicy.External);
                if (this is TComponent component)
                    config.RegisterInstance<TComponent>(component, LifetimePolicy.External);
                // Also under its own class, for the services of the component that take it.
                config.RegisterInstance(GetType(), null, this, LifetimePolicy.External);
                config.RegisterInstance<IFeaturesProvider>("ComponentFeaturesProvider", DefaultFeaturesProvider, LifetimePolicy.External);
            });
            IsInitialized = true;
            SetupComponentContainer();
        }

        /// <summary>The container used when the component has no parent container.</summary>
        protected virtual IDIContainer CreateStandaloneContainer() => new Composition.Unity.UnityContainerAdapter();

        /// <summary>Adds the component's registrations to <see cref="ComponentContainer"/>.</summary>
        protected virtual void SetupComponentContainer()
        {
        }

        public virtual void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            ComponentContainer?.Dispose();
        }
    }
}
