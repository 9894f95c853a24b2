using System.Linq;

using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Features;

namespace Melnotro.LayerStackManager.Implementation
{
    /// <summary>
    /// Component's logic to detect available features determined by the list of already installed components.
    /// </summary>
    internal class DefaultFeaturesProvider : FeaturesProvider
    {
        /// <summary>
        /// Constructor of features.
        /// </summary>
        /// <param name="componentLoader">List of already installed components.</param>
        public DefaultFeaturesProvider(IComponentLoader componentLoader)
            : base(GetFeatures(componentLoader), true)
        {
        }

        /// <summary>
        /// Detects list of available feacures based on list of already installed components.
        /// </summary>
        /// <param name="componentLoader">List of already installed components.</param>
        private static System.Collections.Generic.IEnumerable<IFeatureDescriptor> GetFeatures(IComponentLoader componentLoader)
        {
            // A feature is available when each required component is loaded; optional components
            // never block it, and a feature listing no components is always available.
            return
                Component.Configuration.FeatureDescriptors.AllDescriptors.Where(fd => fd.Components.All(fcr => fcr.IsOptional || componentLoader.IsComponentLoaded(fcr.ComponentId))).ToList();
        }
    }
}
