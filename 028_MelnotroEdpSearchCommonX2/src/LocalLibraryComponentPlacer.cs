/*
 * Places components from a local library into SCH or PCB documents. PlaceAsync builds a parameter
 * list of library, component, part and footprint identifiers, runs the install prompt for
 * file-based searches, and sends a PlaceComponent command to the library module for the current
 * view. Drag-and-drop instead builds pipe-separated symbol and footprint parameter strings
 * concurrently and creates place objects for the ones present. It then falls back to a
 * component-only object for the document's own kind and bundles the results into one composite
 * drag object.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using IntegratedLibrary;
    using System.Threading.Tasks;
    using DS = Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

    public sealed class LocalLibraryComponentPlacer : AbstractComponentPlacer<LocalLibraryPlacementInfo>
    {
        private readonly IPlaceBehavior<LocalLibraryPlacementInfo> placeBehavior;

        public LocalLibraryComponentPlacer(IPlaceBehavior<LocalLibraryPlacementInfo> placeBehavior)
        {
            this.placeBehavior = placeBehavior;
        }

        private string GetComponentSymbolExtParameters(LocalLibraryPlacementInfo info)
        {
            var libraryServer = GlobalVars.IntegratedLibraryServer;
            if (libraryServer != null)
            {
                var reader = libraryServer.GetDataReader();
                return reader.GetComponentSymbolExtParameters(info.LibraryGuid, info.ComponentGuid);
            }

            return string.Empty;
        }

        private Task<string> GetPlacementCommandArgumentsAsync(string kind, LocalLibraryPlacementInfo info)
        {
            var parameters = new DXP.ParameterList();
            parameters.AddParameter("StartTime", info.StartTime.ToString("o"));
            parameters.AddParameter("LibraryGUID", info.LibraryGuid);
            parameters.AddParameter("ComponentGUID", info.ComponentGuid);
            // PartId and ModelGUID are added only when a symbol or a footprint was chosen, so the
            // module receives just the selections that exist.
            if (info.SelectedSymbol != null)
            {
                parameters.AddParameter("PartId", (float)info.SymbolPartIndex);
            }
            if (info.SelectedFootprint != null)
            {
                parameters.AddParameter("ModelGUID", info.FootprintGuid);
            }

            parameters.AddParameter("FileBased", info.FileBasedSearch);
            return Task.FromResult(parameters.ToString());
        }

        public override async Task PlaceAsync(LocalLibraryPlacementInfo info)
        {
            var documentKind = GetDocumentKind();
            // A missing component GUID or an unsupported document kind ends placement silently,
            // without sending any command.
            if (!IsPlacementPosible(documentKind) || info.ComponentGuid == null)
            {
                return;
            }

            var parameters = await GetPlacementCommandArgumentsAsync(documentKind, info);
            // The install prompt runs before the command is sent, so a library accepted in the
            // prompt has its registration call made before the module is asked to place from it.
            if (info.FileBasedSearch)
            {
                placeBehavior.PlaceComponent(info.LibraryGuid);
            }

            DXP.Utils.MessageRouterSendCommandToModule(
                "IntegratedLibrary:PlaceComponent", 
                ref parameters,
                DXP.GlobalVars.Client.GetCurrentView());
        }

        protected override async Task<RT_DragDrop.IDragDropObject> GetDragDropObjectAsync(Task<LocalLibraryPlacementInfo> info, DragAndDropDetails dragAndDropDetails)
        {
            var docKind = GetDocumentKind();
            if (!IsPlacementPosible(docKind))
            {
                return null;
            }

            // The document kind is checked before the info task is awaited, so an unsupported
            // document returns without waiting for that task.
            var infoData = await info;
            var symbolParametersTask = GetSymbolParameters(infoData);
            var footprintParametersTask = GetFootprintParameters(infoData);
            // Both parameter strings are built concurrently, and either one is null when nothing
            // was selected for it; for example, no footprint gives a null parameters[1] and
            // therefore no PCB place object.
            var parameters = await Task.WhenAll(symbolParametersTask, footprintParametersTask);
            var symbolDragDrop = parameters[0] != null 
                ? IntegratedLibrary.GlobalVars.DocumentFactory.CreateIntegratedLibrarySchPlaceObject(infoData.LibraryGuid, 396, parameters[0])
                : null;

            var footprintDragDrop = parameters[1] != null
                ? IntegratedLibrary.GlobalVars.DocumentFactory.CreateIntegratedLibraryPcbPlaceObject(infoData.LibraryGuid, 64992, parameters[1], 0, dragAndDropDetails.Precision)
                : null;

            // In a schematic with no selected symbol, a schematic place object is built from the
            // component GUID alone; the PCB branch does the same for footprints.
            if (docKind.EqualOrdinal(SchKind))
            {
                if (symbolDragDrop == null)
                {
                    symbolDragDrop = IntegratedLibrary.GlobalVars.DocumentFactory.CreateSchLibPlaceObject(
                        infoData.ComponentGuid, 396, null, dragAndDropDetails.Precision);
                }
            }
            else if (docKind.EqualOrdinal(PcbKind))
            {
                if (footprintDragDrop == null)
                {
                    footprintDragDrop = IntegratedLibrary.GlobalVars.DocumentFactory.CreatePcbLibPlaceObject(
                        infoData.ComponentGuid, 64992, null, 0, dragAndDropDetails.Precision);
                }
            }

            // When there is nothing to drag, returning null makes StartDragAndDropAsync stop
            // without starting a drag.
            if (symbolDragDrop == null && footprintDragDrop == null)
            {
                return null;
            }

            var dragDrop = new IntegratedLibrary.DragDropIntegratedLibraryComponent();
            // Children are added after Init and before FinishBuilding, and the symbol object
            // always goes in ahead of the footprint object.
            dragDrop.Init(null);
            if (symbolDragDrop != null)
            {
                dragDrop.AddDragDropObject(symbolDragDrop);
            }
            if (footprintDragDrop != null)
            {
                dragDrop.AddDragDropObject(footprintDragDrop);
            }

            dragDrop.FinishBuilding();
            return dragDrop;
        }

        private async Task<string> GetSymbolParameters(LocalLibraryPlacementInfo info)
        {
            if (info.SelectedSymbol == null)
            {
                return null;
            }

            // Example: part index 2, symbol R and footprint F give
            // 'PartId=2|LibReference=R|LibraryGuid=…|Library=…|FileBasedSearch=true|StartTime=…|CurFootPrint=F'.
            // The boolean is lowercased because bool.ToString yields 'True'.
            var parameters = string.Format("PartId={0}", info.SymbolPartIndex);
            var name = info.SelectedSymbol.Name;
            var libraryGuid = info.LibraryGuid;
            // The file path is an asynchronous value and is awaited here, which is why this
            // builder is async.
            var libraryPath = await info.SelectedSymbol.FilePath.Value;
            parameters = parameters
                + "|LibReference=" + name
                + "|LibraryGuid=" + libraryGuid
                + "|Library=" + libraryPath
                + "|FileBasedSearch=" + info.FileBasedSearch.ToString().ToLower()
                + string.Format("|{0}={1:o}", "StartTime", info.StartTime);
            if (info.SelectedFootprint != null)
            {
                parameters += "|CurFootPrint=" + info.SelectedFootprint.Name;
            }
            
            var extParameters = GetComponentSymbolExtParameters(info);
            if (!string.IsNullOrEmpty(extParameters))
            {
                parameters += "|" + extParameters;
            }

            return parameters;
        }

        private async Task<string> GetFootprintParameters(LocalLibraryPlacementInfo info)
        {
            if (info.SelectedFootprint == null)
            {
                return null;
            }

            var name = info.SelectedFootprint.Name;
            var filename = await info.SelectedFootprint.FilePath.Value;
            // Example: footprint F in file a.PcbLib gives
            // 'Footprint=F|FileName=a.PcbLib|StartTime=' followed by the round-trip 'o' timestamp.
            var parameters = "Footprint=" + name
                + "|FileName=" + filename
                + string.Format("|{0}={1:o}", "StartTime", info.StartTime);
            return parameters;
        }
    }
}
