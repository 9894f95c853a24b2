/*
 * Registers the standard stack-up services in a component container and declares the back-drill
 * feature descriptor. The component's container setup calls Config.SetupComponentContainer. It
 * adds two singleton schema providers under the names in NamedImplementations, which the component
 * later resolves by those same names. It also adds one unnamed document services provider.
 * FeatureDescriptors exposes its public static descriptor fields as a lazily built sequence found
 * by reflection.
 */
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.StandardStackup.Component;
using Melnotro.LayerStackManager.StandardStackup.Services;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using System.Reflection;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.StandardStackup.Properties;
using System.Collections.Generic;
using System.Linq;
using System;


namespace Melnotro.LayerStackManager.StandardStackup.Component.Configuration
{
    internal static class Config
    {
        public static void SetupComponentContainer(StandardStackupTechnologyComponent component, IDIContainer container)
        {
            container.Configure(config =>
            {
                // Both are registered as singletons under the names that InitializeComponent
                // resolves, so the name strings must match exactly.
                config.RegisterType<ILayerSchemaProvider, StandardLayerSchemaProvider>(NamedImplementations.StandardLayerSchemaProvider, LifetimePolicy.Singleton);
                config.RegisterType<ILayerSchemaExtensionProvider, StandardLayerSchemaExtensionProvider>(NamedImplementations.StandardLayerSchemaExtensionProvider, LifetimePolicy.Singleton);

                config.RegisterType<IStackupDocumentServicesProvider, StandardDocumentServicesProvider>();
            });
        }
    }

    public static class FeatureDescriptors
    {
        public static readonly FeatureDescriptor BackDrillsFeature = new FeatureDescriptor(
            Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors.DrillSpanFeatureId,
            Resources.Feature_BackDrills_DisplayName);

        /// <summary>
        /// Lazy caches only the query built on first access. The field filter and GetValue are
        /// deferred LINQ steps, so they run again on each enumeration.
        /// </summary>
        private static readonly Lazy<IEnumerable<IFeatureDescriptor>> allDescriptors =
           new Lazy<IEnumerable<IFeatureDescriptor>>(CollectDescriptors);
        public static IEnumerable<IFeatureDescriptor> AllDescriptors => allDescriptors.Value;
        private static IEnumerable<IFeatureDescriptor> CollectDescriptors()
        {
            // Picks every public static field whose type implements IFeatureDescriptor, so any
            // such field added here joins AllDescriptors, while the private lazy field is skipped.
            return typeof(FeatureDescriptors).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => typeof(IFeatureDescriptor).IsAssignableFrom(f.FieldType))
                .Select(f => (IFeatureDescriptor)f.GetValue(null));
        }
    }

}
