using System;
using System.Collections.Generic;
using System.Windows;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Components.Hosting;

namespace Melnotro.Infrastructure.Wpf.Components.Hosting
{
    /// <summary>What a host gives components with UI: the theme and the resources their views use.</summary>
    public interface IUIComponentHostingProvider : IComponentHostingProvider
    {
        string ThemeName { get; }

        ResourceDictionary Resources { get; }
    }
}

namespace Melnotro.Infrastructure.Wpf.Components
{
    /// <summary>A component with UI: after its container is set up it adds its resource dictionaries to the host's resources.</summary>
    public abstract class UIComponentBase<TComponent> : ComponentBase<TComponent> where TComponent : class
    {
        private readonly List<ResourceDictionary> addedResources = new List<ResourceDictionary>();

        protected UIComponentBase(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
        }

        /// <summary>A component without dependencies (such as a host module's own component).</summary>
        protected UIComponentBase(IComponent owner, IDIContainer parentContainer)
            : this(owner, parentContainer, null)
        {
        }

        /// <summary>The host's UI settings; null when the host gives none.</summary>
        public IUIComponentHostingProvider UIHostingProvider => ComponentContainer?.TryResolve<IUIComponentHostingProvider>();

        protected override void InitializeComponent()
        {
            var wasInitialized = IsInitialized;
            base.InitializeComponent();
            if (!wasInitialized)
                SetupComponentResources();
        }

        /// <summary>Adds the component's resource dictionaries with AddComponentResource.</summary>
        protected virtual void SetupComponentResources()
        {
        }

        /// <summary>Loads the dictionary and merges it into the host's resources (the application's when the host gives none).</summary>
        protected void AddComponentResource(Uri source)
        {
            var dictionary = new ResourceDictionary { Source = source };
            var target = UIHostingProvider?.Resources ?? (Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown }).Resources;
            target.MergedDictionaries.Add(dictionary);
            addedResources.Add(dictionary);
        }

        public override void Dispose()
        {
            var target = UIHostingProvider?.Resources ?? Application.Current?.Resources;
            if (target != null)
                foreach (var dictionary in addedResources)
                    target.MergedDictionaries.Remove(dictionary);
            addedResources.Clear();
            base.Dispose();
        }
    }
}
