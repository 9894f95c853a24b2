/*
 * Supplies export rows for the flexible browser by running a vault search and turning each found
 * item's values into column text. Initialize must be called before LoadData. It stores the request
 * and subscribes to the searcher's FinishLoading event, whose handler reads the items for that
 * request again and passes them to the base class's ProcessData. LoadData lets the base prepare
 * the columns, then starts the asynchronous search, and the items reach ProcessData through that
 * handler. For each cell, GetOptionValueByName maps a localized column caption back to a field
 * name and reads the matching property or parameter.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Managers
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Threading.Tasks;
    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.EventArguments;
    using VaultExplorer.Datalayer.Entities;
    using VaultExplorer.Datalayer.Services.ItemsSearch;

    [Export(typeof(IFlexibleBrowserExportDataService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    internal sealed class ExportDataProvider : AbstractExportDataProvider<ItemBase>, IFlexibleBrowserExportDataService
    {
        private readonly ISearchService searcher;
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private VaultSearchRequest searchRequest;
        /// <summary>
        /// Built once per instance; the NonShared creation policy gives each importer its own
        /// instance.
        /// </summary>
        private readonly IDictionary<string, string> captionToFieldConversionMap = ColumnNameProvider.GetCaptionToFieldNameMap();

        [ImportingConstructor]
        public ExportDataProvider(ISearchService searcher)
        {
            this.searcher = searcher;
        }

        public void Initialize(VaultSearchRequest searchRequest, System.EventHandler<DataSourceEventArgs> processDataEventHandler)
        {
            base.Initialize(processDataEventHandler);
            this.searchRequest = searchRequest;
            // The handler ignores the event argument and queries the searcher for the request
            // passed to this call.
            searcher.FinishLoading += newData => ProcessData(searcher.GetItems(searchRequest).ToList());
        }

        public override async Task LoadData(IList<string> argColumns)
        {
            await base.LoadData(argColumns);
            await searcher.LoadDataAsync(searchRequest);
        }

        protected override string GetOptionValueByName(ItemBase component, string fieldCaption)
        {
            // A caption that is not in the map is used unchanged, so a parameter column falls
            // through the switch to the AllParameters lookup below.
            if (!captionToFieldConversionMap.TryGetValue(fieldCaption, out string propertyCaption))
            {
                propertyCaption = fieldCaption;
            }

            switch(propertyCaption)
            {
                case "HRID":
                    return component.HRID;
                case "ItemHRID":
                    return component.ItemHRID;
                case "State":
                    return component.State;
                case "Comment":
                    return component.Comment;
                case "Description":
                    return component.Description;
                case "ReleaseNotes":
                    return component.ReleaseNotes;
                case "Folder":
                    return component.Folder;
                // Exports the text form of the date, not the DateTime value.
                case "ReleaseDate":
                    return component.ReleaseDateText;
                // Revision has no direct property here, so it is read from AllParameters, and an
                // empty string is returned when the key is absent.
                case "RevisionId":
                    if (!component.AllParameters.TryGetValue("RevisionId", out var revisionId))
                    {
                        return string.Empty;
                    }
                    return revisionId.Value;
            }
            // Every mapped caption returns inside the switch, so at this point propertyCaption
            // always equals fieldCaption.
            if (!component.AllParameters.TryGetValue(fieldCaption, out var param))
            {
                return string.Empty;
            }
            return param.Value;

        }
    }
}
