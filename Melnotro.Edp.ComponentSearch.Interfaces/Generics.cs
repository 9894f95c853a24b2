using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.GenericComponents.Contracts.Filters;

namespace Melnotro.Edp.ComponentSearch.Interfaces.Generics
{
    /// <summary>
    /// A revision of a vault item.
    /// </summary>
    public class RevisionInfo
    {
        public RevisionInfo(string vaultGuid, string itemGuid, string revisionGuid)
        {
            VaultGuid = vaultGuid;
            ItemGuid = itemGuid;
            RevisionGuid = revisionGuid;
        }

        public string VaultGuid { get; }

        public string ItemGuid { get; }

        public string RevisionGuid { get; }
    }

    /// <summary>
    /// What a generic component is placed from: its template, symbol, footprint and parameters.
    /// </summary>
    public class GenericComponentPlacementInfo
    {
        public GenericComponentPlacementInfo(string templateGuid, RevisionInfo symbol, RevisionInfo footprint,
            IDictionary<string, string> parameters, string placedTemplateType)
        {
            TemplateGuid = templateGuid;
            Symbol = symbol;
            Footprint = footprint;
            Parameters = parameters;
            PlacedTemplateType = placedTemplateType;
        }

        public string TemplateGuid { get; }

        public RevisionInfo Symbol { get; }

        public RevisionInfo Footprint { get; }

        public IDictionary<string, string> Parameters { get; }

        public string PlacedTemplateType { get; }
    }

    /// <summary>
    /// A template of a generic component on the server.
    /// </summary>
    public interface IGenericComponentTemplateInfo
    {
        string ServerGuid { get; }

        string TemplateItemRevisionGuid { get; }

        string ComponentTypeGuid { get; }

        string ComponentTypeName { get; }

        string Name { get; }

        Task<GenericComponentPlacementInfo> GetPlacementInfo();
    }

    /// <summary>
    /// The generic component templates and their filters, as last loaded.
    /// </summary>
    public interface IGenericComponentsCache
    {
        bool IsAvailable { get; }

        bool IsLoading { get; }

        Task LoadingTask { get; }

        bool IsError { get; }

        string ErrorMessage { get; }

        IReadOnlyCollection<IGenericComponentTemplateInfo> Templates { get; }

        IReadOnlyDictionary<string, IReadOnlyCollection<Filter>> Filters { get; }
    }

    public interface IGenericComponentPlacer
    {
        bool IsPlacementPossible();

        Task PlaceAsync(GenericComponentPlacementInfo info);

        Task DragAndDropAsync(GenericComponentPlacementInfo info, uint dragImageHandler);
    }

    /// <summary>
    /// Loads the generic component templates of the current server.
    /// </summary>
    public interface IGenericComponentsInternalService
    {
        void OnSearchSourceUpdated(IServerSearchSource newServerSearchSource);

        Task<IReadOnlyCollection<IGenericComponentTemplateInfo>> GetAllGenericComponentTemplatesAsync();
    }
}
