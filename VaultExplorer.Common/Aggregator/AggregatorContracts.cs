using System;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces.UI;

namespace VaultExplorer.Common.Enums
{
    /// <summary>The explorer's virtual folders (tree nodes not backed by a vault folder); the name is the plug-in's ID.</summary>
    public enum VirtualFolders
    {
        SearchResults,
        PartRequests,
        Parts
    }

    /// <summary>How a folder pane shows its items; a short view hides the revision details.</summary>
    [Flags]
    public enum TViewMode
    {
        IDM_VM_Short = 1
    }

    /// <summary>
    /// Rights on a saved search template, one bit each (the permission cache is indexed by the bit's position).
    /// </summary>
    public enum AccessRights
    {
        AC_INVALID = 0,
        AC_UPDATE = 1,
        AC_DELETE = 2
    }
}

namespace VaultExplorer.Common.Interfaces.UI
{
    /// <summary>The explorer's breadcrumb (path) bar handed to the plug-ins.</summary>
    public interface IPathNavigator
    {
    }
}

namespace VaultExplorer.Common.Interfaces
{
    /// <summary>
    /// A plug-in that shows one tab (tree node) of the explorer and aggregates one engine per
    /// caller id; the explorer composes it with MEF.
    /// </summary>
    public interface IAggregatorPlugin
    {
        string ID { get; }

        int Priority { get; }

        string DisplayNameTab { get; }

        string DisplayNameTreeNode { get; }

        event EventHandler<ResultsEventArgs> ExecutionFinished;

        void Initialize(IEDMS_Vault vault, IPathNavigator breadcrumbControl, object arg, string id, bool isModal, string contentTypeFilter);
    }

    /// <summary>An aggregator that hands out the engine it holds for an id.</summary>
    public interface IAggregatorPluginEx : IAggregatorPlugin
    {
        object GetAggregatedPlugin(string id);
    }

    /// <summary>Runs a search of the explorer (the quick search of the host) in the engine of the id.</summary>
    public interface IVaultExplorerSearchProvider
    {
        void Search(string id, string filter);
    }
}

namespace VaultExplorer.Common.Interfaces.Services
{
    /// <summary>A part told when the composition service has satisfied its imports.</summary>
    public interface IComponentCompositionTarget
    {
        void OnSatisfyImports();
    }
}

namespace VaultExplorer.Common.Entities.Common
{
    /// <summary>What a search reports to the explorer: the tab caption, its navigation link and the free text.</summary>
    public class AdvancedSearchParameters
    {
        public AdvancedSearchParameters(string tabName, string navigationUrl, string searchFilter)
        {
            TabName = tabName;
            NavigationUrl = navigationUrl;
            SearchFilter = searchFilter;
        }

        public string TabName { get; }

        public string NavigationUrl { get; }

        public string SearchFilter { get; }
    }
}

namespace VaultExplorer.Common.PluginStateArguments
{
    /// <summary>Navigate to a link (empty: report the current link).</summary>
    public class NavigationPathArg
    {
        public string Path { get; set; }
    }

    public enum ViewAction
    {
        GoIn,
        GoOut,
        Refresh
    }

    public class ViewActionArg
    {
        public ViewAction Action { get; set; }
    }

    /// <summary>Show only items of these content types.</summary>
    public class ContentTypeFilterArg
    {
        public string ContentTypeFilter { get; set; }
    }
}
