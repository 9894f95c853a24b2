using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;

namespace Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs
{
    /// <summary>
    /// A component chosen from a server, with the symbol part and footprint to use.
    /// </summary>
    public class ManagedComponentId
    {
        public string VaultGuid { get; set; }

        public string ItemGuid { get; set; }

        public string RevisionGuid { get; set; }

        public string FootprintGuid { get; set; }

        public string FootprintName { get; set; }

        public int SymbolPartIndex { get; set; }
    }

    /// <summary>
    /// A server component given with its revision record.
    /// </summary>
    public class ManagedComponentIdWithRevision
    {
        public Revision Revision { get; set; }

        public string VaultGuid { get; set; }

        public string VaultHrid { get; set; }

        public string FootprintGuid { get; set; }

        public string FootprintName { get; set; }

        public int SymbolPartIndex { get; set; }
    }

    /// <summary>
    /// A component chosen from a library file.
    /// </summary>
    public class LibraryComponentId
    {
        public string LibraryPath { get; set; }

        /// <summary>The library identifier (GUID) the component comes from.</summary>
        public string LibraryGuid { get; set; }

        public string DesignItemId { get; set; }

        public string FootprintGuid { get; set; }

        public string FootprintName { get; set; }

        public int SymbolPartIndex { get; set; }
    }

    /// <summary>
    /// What a generic component replacement starts from: its type, keyword and filters.
    /// </summary>
    public class GenericComponentSearchInfo
    {
        public string ComponentType { get; set; }

        public string Keyword { get; set; }

        public System.Collections.Generic.IDictionary<string, System.Collections.Generic.ISet<string>> AppliedFilters { get; set; }
    }

    /// <summary>
    /// The outcome of a component search dialog.
    /// </summary>
    public class SearchDialogResult
    {
        public bool IsSuccess { get; set; }

        public bool IsManaged { get; set; }

        public bool IsManagedWithRevision { get; set; }

        public ManagedComponentId ManagedComponent { get; set; }

        public ManagedComponentIdWithRevision ManagedComponentWithRevision { get; set; }

        public LibraryComponentId LibraryComponent { get; set; }
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    using System;
    using Melnotro.Edp.Search.Common.Interfaces.Analytics;

    /// <summary>
    /// A component chosen in a search dialog for another module (or none, when cancelled).
    /// </summary>
    public class ManagedComponentSearchDialogResult
    {
        public bool IsSuccess { get; set; }

        public RT_ComponentSearch.ManagedComponentIdentifier Component { get; set; }
    }

    /// <summary>
    /// A component chosen to replace a library component: from a server or from a library.
    /// </summary>
    public class ComponentSearchDialogResult
    {
        public bool IsSuccess { get; set; }

        public RT_ComponentSearch.TComponentSearchResult Component { get; set; }
    }

    /// <summary>
    /// The panel was shown (State true) or hidden.
    /// </summary>
    public class PanelStateEventArgs : EventArgs
    {
        public PanelStateEventArgs(bool state)
        {
            State = state;
        }

        public bool State { get; }
    }

    /// <summary>
    /// Services of the plug-in that the panel code reaches without the container.
    /// </summary>
    public interface IServiceProvider
    {
        IAnalyticsMonitor GetAnalyticsMonitor();
    }

    public static class ServiceFactory
    {
        /// <summary>
        /// Null until the plug-in calls Init.
        /// </summary>
        public static IServiceProvider Instance { get; private set; }

        public static void Init(IServiceProvider serviceProvider)
        {
            Instance = serviceProvider;
        }
    }
}
