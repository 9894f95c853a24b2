using System;
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Dialogs;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using RT_ComponentSearch;

namespace Melnotro.Edp.ComponentSearch.View
{
    /// <summary>
    /// The search and replace dialogs the plug-in offers to other modules. Each dialog runs on a
    /// panel of its own (a view container built for the dialog's mode) and gives back the host's
    /// identifiers of the chosen component.
    /// </summary>
    public static class ComponentSearchDialogHelper
    {
        public static ManagedComponentSearchDialogResult Show()
        {
            var result = Presenter<ManagedSearchDialogPresenter>(ComponentsPanelMode.ManagedSearch).ShowModal();
            return ToManagedResult(result);
        }

        public static ManagedComponentSearchDialogResult Replace(ManagedComponentIdentifier component)
        {
            var result = Presenter<ManagedReplaceDialogPresenter>(ComponentsPanelMode.Replace).ShowModal(ToManagedId(component), returnRevision: false);
            return ToManagedResult(result);
        }

        public static ComponentSearchDialogResult Replace(LibraryComponentIdentifier component)
        {
            var container = new ViewContainer(ComponentsPanelMode.Replace);
            var result = container.Resolve<LibraryReplaceDialogPresenter>().ShowModal(new LibraryComponentId { LibraryGuid = component.LibraryIdentifier, DesignItemId = component.DesignItemID });
            return new ComponentSearchDialogResult { IsSuccess = result.IsSuccess, Component = ToSearchResult(container, result) };
        }

        public static ManagedComponentSearchDialogResult ReplaceGenericComponent(TGenericComponentSearchInfo searchInfo)
        {
            var result = Presenter<GenericComponentReplaceDialogPresenter>(ComponentsPanelMode.ReplaceGenericComponent).ShowModal(ToSearchInfo(searchInfo), false);
            return ToManagedResult(result);
        }

        /// <summary>
        /// A model of the implementation model type (PCBLIB: footprint, SIM: simulation) from the server.
        /// </summary>
        public static bool TrySelectModel(string modelType, out ModelIdentifier model)
        {
            model = default(ModelIdentifier);
            var result = Presenter<ServerModelSearchDialogPresenter>(ComponentsPanelMode.ServerModelsSearch).ShowModal(ToModelKind(modelType));
            if (!result.IsSuccess || result.ManagedComponent == null)
            {
                return false;
            }

            model = new ModelIdentifier { VaultGUID = result.ManagedComponent.VaultGuid, ItemGUID = result.ManagedComponent.ItemGuid, RevisionGUID = result.ManagedComponent.RevisionGuid };
            return true;
        }

        public static bool TrySelectSimModel(string defaultLibraryName, bool useGenericModelsLibrary, out TModelInfo model)
        {
            model = default(TModelInfo);
            var result = Presenter<SimModelsSearchDialogPresenter>(ComponentsPanelMode.SimModelsSearch).ShowModal(defaultLibraryName, useGenericModelsLibrary);
            if (!result.IsSuccess || result.LibraryComponent == null)
            {
                return false;
            }

            model = new TModelInfo { LibraryPath = result.LibraryComponent.LibraryPath, DesignItemID = result.LibraryComponent.DesignItemId };
            return true;
        }

        public static bool TryReplace(ManagedComponentIdentifier component, out TComponentSearchResult chosen)
        {
            var container = new ViewContainer(ComponentsPanelMode.Replace);
            var result = container.Resolve<ManagedReplaceDialogPresenter>().ShowModal(ToManagedId(component));
            chosen = ToSearchResult(container, result);
            return result.IsSuccess;
        }

        public static bool TryReplace(LibraryComponentIdentifier component, out TComponentSearchResult chosen)
        {
            var result = Replace(component);
            chosen = result.Component;
            return result.IsSuccess;
        }

        public static bool TryReplace(TGenericComponentSearchInfo searchInfo, out TComponentSearchResult chosen)
        {
            var container = new ViewContainer(ComponentsPanelMode.ReplaceGenericComponent);
            var result = container.Resolve<GenericComponentReplaceDialogPresenter>().ShowModal(ToSearchInfo(searchInfo), true);
            chosen = ToSearchResult(container, result);
            return result.IsSuccess;
        }

        private static T Presenter<T>(ComponentsPanelMode mode) where T : class
        {
            return new ViewContainer(mode).Resolve<T>();
        }

        private static ManagedComponentId ToManagedId(ManagedComponentIdentifier component)
        {
            return new ManagedComponentId { VaultGuid = component.VaultGUID, ItemGuid = component.ItemGUID, RevisionGuid = component.RevisionGUID };
        }

        private static ManagedComponentSearchDialogResult ToManagedResult(SearchDialogResult result)
        {
            var chosen = result.ManagedComponent;
            var dialogResult = new ManagedComponentSearchDialogResult { IsSuccess = result.IsSuccess && chosen != null };
            if (dialogResult.IsSuccess)
            {
                dialogResult.Component = new ManagedComponentIdentifier { VaultGUID = chosen.VaultGuid, ItemGUID = chosen.ItemGuid, RevisionGUID = chosen.RevisionGuid };
            }
            return dialogResult;
        }

        /// <summary>
        /// A server component comes with its item revision, read through the panel's cache of the server.
        /// </summary>
        private static TComponentSearchResult ToSearchResult(ViewContainer container, SearchDialogResult result)
        {
            var searchResult = new TComponentSearchResult { IsManaged = result.IsManaged };
            if (!result.IsSuccess)
            {
                return searchResult;
            }

            if (result.IsManaged && result.ManagedComponentWithRevision != null)
            {
                var chosen = result.ManagedComponentWithRevision;
                searchResult.ManagedComponent = new TManagedComponentResult
                {
                    ItemRevision = ReadItemRevision(container, chosen.VaultGuid, chosen.Revision?.GUID),
                    VaultGUID = chosen.VaultGuid,
                    VaultHRID = chosen.VaultHrid,
                    FootprintName = chosen.FootprintName,
                };
            }
            else if (result.LibraryComponent != null)
            {
                var chosen = result.LibraryComponent;
                searchResult.LibraryComponent = new TLibraryComponentResult
                {
                    LibraryIdentifier = chosen.LibraryGuid ?? chosen.LibraryPath,
                    DesignItemID = chosen.DesignItemId,
                    FootprintName = chosen.FootprintName,
                };
            }
            return searchResult;
        }

        private static Rt_EDMS.IULB_ItemRevision ReadItemRevision(ViewContainer container, string vaultGuid, string revisionGuid)
        {
            if (revisionGuid == null || !container.Resolve<IVaultCachingClientFactory>().Create(vaultGuid, out var client))
            {
                return null;
            }

            using (client)
            {
                return client.GetItemRevisionUlb(revisionGuid);
            }
        }

        /// <summary>
        /// The applied filters come as "Name=Value|Name2=Value2"; a name given more than once
        /// gathers all its values.
        /// </summary>
        private static GenericComponentSearchInfo ToSearchInfo(TGenericComponentSearchInfo searchInfo)
        {
            var filters = new Dictionary<string, ISet<string>>();
            foreach (var pair in (searchInfo.AppliedFilters ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = pair.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }

                var name = pair.Substring(0, separator);
                if (!filters.TryGetValue(name, out var values))
                {
                    filters[name] = values = new HashSet<string>();
                }
                values.Add(pair.Substring(separator + 1));
            }

            return new GenericComponentSearchInfo { ComponentType = searchInfo.ComponentType, Keyword = searchInfo.Keyword, AppliedFilters = filters };
        }

        private static ModelKind ToModelKind(string modelType)
        {
            switch ((modelType ?? string.Empty).ToUpperInvariant())
            {
                case "PCBLIB":
                    return ModelKind.Footprint;
                case "SIM":
                    return ModelKind.PartSimulation;
                default:
                    throw new ArgumentOutOfRangeException(nameof(modelType), modelType, "Unknown model type");
            }
        }
    }
}
