/*
 * Adds a search-results view to the aggregator host through MEF exports, and also acts as a search
 * provider. Each search engine is a GenericSearchViewModel keyed by an id. Both Initialize and
 * Search go through GetOrCreateSearchEngine, which first looks for an engine under that id with
 * GetAggregatedPlugin. If none is found, it builds one with its view, forwards the engine's finish
 * and selection events to RaiseExecutionFinished, and registers it with AddPlugin. The composition
 * service imported in the constructor must be present before any engine is built. DXPServices
 * gives static access to the server manager, the enterprise vault and the search template service,
 * and caches only the manager.
 */
using System.ComponentModel.Composition;
using DXP;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Wpf.ViewModels;
using VaultExplorer.Common.Managers;
using Plugins.AdvancedSearch.Wpf.Properties;
using DxpEnterpriseVault = global::Rt_EDMS.IEDMS_Vault;
using DxpGuiManagerInterface = global::RT_ClientServerInterface.IGUIManager;
using Plugins.AdvancedSearch.Wpf.ViewModels;
using Plugins.AdvancedSearch.Wpf.Views;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces.UI;

namespace Plugins.AdvancedSearch.Wpf
{
    [Export(typeof (IAggregatorPlugin))]
    [Export(typeof (IAggregatorPluginEx))]
    [Export(typeof(IVaultExplorerSearchProvider))]
    internal class AdvancedSearchPlugin : AbstractAggregatorPluginViewModel, IVaultExplorerSearchProvider
    {
        #region Imports

        /// <summary>
        /// Filled by the SatisfyImportsOnce call in the constructor; GetOrCreateSearchEngine uses
        /// it to compose each new engine.
        /// </summary>
        [Import]
        private IComponentCompositionService compositionService;

        #endregion

        #region Constructor

        public AdvancedSearchPlugin()
        {
            Priority = 12;
            ID = VirtualFolders.SearchResults.ToString();
            DisplayNameTab = Resources.Text_Search;
            DisplayNameTreeNode = Resources.Text_SearchResults;
            // Satisfies the [Import] field on this instance; without it compositionService stays
            // null and composing a new engine would throw.
            ComponentCompositionService.Instance.SatisfyImportsOnce(this);
        }


        #endregion

        public override void Initialize(DxpEnterpriseVault vault, IPathNavigator breadcrumbControl, object arg, string id, bool isModal, string contentTypeFilter )
        {
            // Engines created or looked up from here are keyed by the converted id.
            id = ConvertToAggregatedPluginId(id);
            Logger.DebugIf(false,$"AdvancedSearchAggregatorPlugin.Initialize(vlt:{vault?.GetHRID()}, {arg}, {id}, Modal:{isModal})");
       
            GenericSearchViewModel enginePlugin = GetOrCreateSearchEngine(id);
            // The null-conditional calls cover a blank id, for which no engine is created.
            enginePlugin?.Initialize(vault, breadcrumbControl, arg, isModal);
            enginePlugin?.SetContentTypeFilter(contentTypeFilter);
        }

        private GenericSearchViewModel GetOrCreateSearchEngine(string id)
        {
            GenericSearchViewModel enginePlugin = null;

            // Instead of using GetPlugin(id) directly, use a temporary variable. This could be
            // a long running task the first time through as the DesignSearch could be searching
            // for Translations. Further updates in the main thread which wants the AssertMonitor
            // as well could then wait for a long time without any information.
            using (var tmpAssertMonitor = AssertMonitor.DeclareBusyBlock())
            {
                // A blank id gives null and creates nothing; returning inside the using block
                // still disposes the busy block.
                if (string.IsNullOrWhiteSpace(id)) return null;
                enginePlugin = (GenericSearchViewModel)GetAggregatedPlugin(id);
            }

            // An engine already registered under this id is reused, so its events are not wired a
            // second time.
            if (enginePlugin != null)  return enginePlugin;

            // The new engine gets this plugin as its host and the view model of a fresh
            // QuickSearchView.
            enginePlugin = new GenericSearchViewModel(id, this, new QuickSearchView(null).ViewModel);
            compositionService.SatisfyImportsOnce(enginePlugin);
            enginePlugin.MainTabView = new GenericSearchView
            {
                DataContext = enginePlugin
            };

            // The first event goes through a lambda that passes on only its args; the other two
            // events are hooked directly to RaiseExecutionFinished.
            enginePlugin.OnFinishExecution += (s, e) => RaiseExecutionFinished(e);
            enginePlugin.OnFinishSearch += RaiseExecutionFinished;
            enginePlugin.OnSelectionChanged += RaiseExecutionFinished;

            // Registered only after its view and event handlers are set up.
            AddPlugin(enginePlugin);

            Logger.DebugIf(false, "AdvancedSearchAggregatorPlugin.Initialize" + $"  Conv ID to {id}");

            return enginePlugin;
        }

        /// <summary>
        /// Show content based on the filter from an engine with the given guid.
        /// </summary>
        public void Search(string id, string filter)
        {
            GetOrCreateSearchEngine(id)?.RunSearch(filter);
        }
    }

    /// <summary>
    /// Global services related to the plugin.
    /// </summary>
    public static class DXPServices
    {
        public const string ComponentTypeTagFamilyGUID = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";


        /// <summary>
        /// Cached lazily by DXPServerManager; a null result from GetDXPServerManager is not stored,
        /// so the next access tries again.
        /// </summary>
        private static global::Rt_EDMS.IEDMS_DXPServerManager dxpServerManager;
        /// <summary>
        /// DxpServerManager
        /// </summary>
        public static global::Rt_EDMS.IEDMS_DXPServerManager DXPServerManager => dxpServerManager ?? (dxpServerManager = EDP.Utils.GetDXPServerManager());


        /// <summary>
        /// Get the GUID of the Enterprise Vault
        /// </summary>
        public static string DxpEnterpriseVaultGUID
        {
            get
            {
                // Reads Vault twice, and each read asks the manager for the enterprise vault
                // again; with no manager or no vault the GUID is an empty string.
                if (Vault != null)
                    return Vault.GetVaultGUID();

                return string.Empty;
            }
        }
        /// <summary>
        /// Get the Search Template Service
        /// </summary>
        public static global::Rt_EDMS.IEDMS_SearchTemplatesService SearchTemplateService
        {
            get
            {
                // With no server manager this returns null instead of throwing, so callers must
                // check the result.
                var manager = DXPServerManager;

                if (manager == null)
                    return null;

                return manager.GetSearchTemplatesService();
            }
        }

        /// <summary>
        /// Get the Enterprise Vault
        /// </summary>
        public static global::Rt_EDMS.IEDMS_Vault Vault
        {
            get
            {
                // Not cached: each access asks the manager again, and it gives null when there is
                // no manager.
                var manager = DXPServerManager;

                if (manager == null)
                    return null;

                return manager.GetEnterpriseVault();
            }
        }

    }
}
