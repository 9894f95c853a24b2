/*
 * Holds the current analyser, explorer, layout and schematic plugins, starting with the root
 * project plugins injected at construction. Turning ViewInCurrentVariant on registers a scope
 * collection with the variant scope manager. Its create callbacks set each property to the plugin
 * passed in, and its destroy callbacks restore the root one. Turning it off unregisters the
 * collection and resets all four properties to the root plugins.
 */
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.DI;

namespace MELMELIA.AppsCommon.CircuitView
{
    [Lifetime(Lifetime.SingleInstance, MinimumLifetimeScope = LifetimeScope.Workspace)]
    internal class VariantAwarePluginProvider : IVariantAwarePluginProvider
    {
        public IAnalyserPlugin Analyser { get; private set; }
        public IExplorerPlugin Explorer { get; private set; }
        public ILayoutPlugin Layout { get; private set; }
        public ISchematicPlugin Schematic { get; private set; }

        private readonly VariantProjectScopeManager m_variantScopeManager;
        private readonly IAnalyserPlugin m_rootAnalyser;
        private readonly IExplorerPlugin m_rootExplorer;
        private readonly ILayoutPlugin m_rootLayout;
        private readonly ISchematicPlugin m_rootSchematic;

        private readonly ScopeCollection m_scopeCollection;

        public VariantAwarePluginProvider(
            VariantProjectScopeManager variantScopeManager,
            IAnalyserPlugin analyser,
            IExplorerPlugin explorer,
            ILayoutPlugin layout,
            ISchematicPlugin schematic)
        {
            m_rootAnalyser = analyser;
            m_rootExplorer = explorer;
            m_rootLayout = layout;
            m_rootSchematic = schematic;
            m_variantScopeManager = variantScopeManager;

            // Each registration pairs a plugin type with a create callback that publishes the
            // plugin and a destroy callback that falls back to the root instance.
            m_scopeCollection = new ScopeCollection();
            m_scopeCollection.Add<IAnalyserPlugin>(
                onCreate: x => Analyser = x,
                onDestroy: _ => Analyser = m_rootAnalyser);
            m_scopeCollection.Add<IExplorerPlugin>(
                onCreate: x => Explorer = x,
                onDestroy: _ => Explorer = m_rootExplorer);
            m_scopeCollection.Add<ILayoutPlugin>(
                onCreate: x => Layout = x,
                onDestroy: _ => Layout = m_rootLayout);
            m_scopeCollection.Add<ISchematicPlugin>(
                onCreate: x => Schematic = x,
                onDestroy: _ => Schematic = m_rootSchematic);
            // The properties start at the root plugins, since the variant view starts off.
            ResetToRootProjectPlugins();
        }

        private bool m_viewInCurrentVariant = false;

        public bool ViewInCurrentVariant
        {
            get => m_viewInCurrentVariant;
            set
            {
                // Setting the same value again returns early, so the collection is never added or
                // removed twice in a row.
                if (value == m_viewInCurrentVariant)
                    return;

                m_viewInCurrentVariant = value;
                if (value)
                {
                    m_variantScopeManager.AddCollection(m_scopeCollection);
                }
                else
                {
                    m_variantScopeManager.RemoveCollection(m_scopeCollection);
                    // The reset is explicit, so the properties end on the root plugins whether or
                    // not removal triggered the destroy callbacks.
                    ResetToRootProjectPlugins();
                }
            }
        }

        private void ResetToRootProjectPlugins()
        {
            Analyser = m_rootAnalyser;
            Explorer = m_rootExplorer;
            Layout = m_rootLayout;
            Schematic = m_rootSchematic;
        }
    }
}
