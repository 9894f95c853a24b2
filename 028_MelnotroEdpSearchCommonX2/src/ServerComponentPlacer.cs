/*
 * Places vault components into the active schematic or PCB document, either directly or by drag
 * and drop. PlaceAsync starts the LibraryInterface server and checks the document kind and
 * component GUID. It then runs PlaceOffline synchronously and wraps the bool in a completed task.
 * The drag path returns an empty offline drag-drop object at once and fills it once the
 * placement-info task finishes. Both paths convert ALU revisions, links and folders to ULB form
 * through IUlbConverter and run ValidatePlacementInfo before passing data on.
 */
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using DXP;
using EDP;
using IntegratedLibrary;
using RT_DragDrop;
using RT_IntegratedLibrary;
using RT_LibraryInterface;

namespace Melnotro.Edp.Search.Common.X2
{
    /// <summary>
    /// Provides API for server component placement
    /// </summary>
    public sealed class ServerComponentPlacer : AbstractComponentPlacer<ServerPlacementInfo>
    {
        /// <summary>
        /// Converts the placement info's ALU revisions, links and folders into the ULB objects
        /// passed to the library interface and the drag-drop component.
        /// </summary>
        private IUlbConverter ulbConverter;

        public ServerComponentPlacer(IUlbConverter ulbConverter)
        {
            this.ulbConverter = ulbConverter;
        }

        /// <summary>
        /// Converts every child revision and revision link in input order. Empty inputs give empty
        /// lists, and a null collection throws in foreach.
        /// </summary>
        private void GetRevisionsAndRevisionLinks(ServerPlacementInfo info, out ADInterfaces childRevisions, out ADInterfaces childItemRevisionLinks)
        {
            childRevisions = new ADInterfaces();
            foreach (object item in info.ChildRevisions)
            {
                childRevisions.Add(ulbConverter.AluRevisionToUlb(item));
            }

            childItemRevisionLinks = new ADInterfaces();
            foreach (object item in info.ChildRevisionLinks)
            {
                childItemRevisionLinks.Add(ulbConverter.AluRevisionLinkToUlb(item));
            }
        }
        
        /// <summary>
        /// Returns the footprint file name without its extension, so a path ending in
        /// "R0603.PcbLib" gives "R0603". A null footprint gives an empty string and nothing is
        /// awaited.
        /// </summary>
        private async Task<string> GetFootprintNameAsync(PcbPreview footprint)
        {
            return footprint == null ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(await footprint.FilePath.Value);
        }

        /// <summary>
        /// Builds a pipe-separated key=value string. For schematics it carries the revision GUID,
        /// the selected symbol's part number (empty when there is no symbol) and the footprint
        /// name. For any other kind it sends the footprint GUID as RevisionGUID, plus a fixed
        /// content-type GUID.
        /// </summary>
        private async Task<string> GetPlacementCommandArgumentsAsync(string kind, ServerPlacementInfo info)
        {
            switch (kind)
            {
                case SchKind:
                    var symbol = info.SelectedSymbol;
                    var footprintName = await GetFootprintNameAsync(info.SelectedFootprint);
                    return
                        $"VaultGUID={info.ServerGuid}|RevisionGUID={info.RevisionGuid}|PartId={symbol?.PartNumber}|CurFootPrint={footprintName}";
                default:
                    return $"VaultGUID={info.ServerGuid}|RevisionGUID={info.FootprintGuid}|ContentTypeGUID=CB09A478-E317-11DF-B822-12313F0024A2";
            }
        }

        /// <summary>
        /// Not async, so the task is always already completed. Exceptions from conversion or
        /// ValidatePlacementInfo are thrown to the caller directly instead of being stored in the
        /// task.
        /// </summary>
        public override Task PlaceAsync(ServerPlacementInfo info)
        {
            // Started before any check, so the server is started even when placement is then
            // refused.
            DXP.GlobalVars.Client.StartServer("LibraryInterface");

            string kind = GetDocumentKind();
            if (!IsPlacementPosible(kind))
                return Task.FromResult(false);
            if (info.ComponentGuid == null)
                return Task.FromResult(false);

            return Task.FromResult(PlaceOffline(info, kind));
        }

        /// <summary>
        /// Ignores dragAndDropDetails. Returns null when no integrated library server is available;
        /// otherwise returns an object that is filled only after the info task completes.
        /// </summary>
        protected override Task<IDragDropObject> GetDragDropObjectAsync(Task<ServerPlacementInfo> info, DragAndDropDetails dragAndDropDetails)
        {
            var libraryServer = IntegratedLibrary.GlobalVars.IntegratedLibraryServer;
            if (libraryServer == null)
                return Task.FromResult((IDragDropObject)null);

            return Task.FromResult((IDragDropObject)GetDragDropSchPcbOffline(info, libraryServer));
        }
        
        /// <summary>
        /// Child lists are converted before validation, so a conversion failure surfaces before
        /// ValidatePlacementInfo runs. Schematic placement passes the component revision with its
        /// children, visibility folder, part index and footprint GUID. PCB placement looks up the
        /// footprint revision among the converted children and passes null or 0 for the
        /// schematic-only arguments.
        /// </summary>
        private bool PlaceOffline(ServerPlacementInfo info, string kind)
        {
            GetRevisionsAndRevisionLinks(info, out var childRevisions, out var childItemRevisionLinks);
            ValidatePlacementInfo(info);
            var libraryInterface = EDP.Utils.GetLibraryInterface();
            if (libraryInterface == null)
                return false;

            switch (kind)
            {
                case SchKind:
                    var revision = ulbConverter.AluRevisionToUlb(info.ComponentRevision);

                    return libraryInterface.PlaceOfflineHWPartIntoDocumentWithParams(
                        info.ServerGuid,
                        info.ServerName,
                        revision,
                        childRevisions,
                        childItemRevisionLinks,
                        ulbConverter.AluFolderToUlb(info.ConfigVisibilityFolder),
                        info.SymbolPartIndex,
                        info.FootprintGuid,
                        StartTimeAsParameters(info));
                case PcbKind:
                    // If no child revision's GUID equals FootprintGuid, this is null and is passed
                    // to the library as is.
                    var footprintRevision = GetFootprintRevision(childRevisions, info.FootprintGuid);
                    return libraryInterface.PlaceOfflineHWPartIntoDocumentWithParams(
                        info.ServerGuid,
                        info.ServerName,
                        footprintRevision,
                        null,
                        null,
                        null,
                        0,
                        null,
                        StartTimeAsParameters(info));
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the first revision whose GetGUID() equals footprintGuid by ordinal,
        /// case-sensitive string comparison, or null when none does.
        /// </summary>
        private Rt_EDMS.IULB_ItemRevision GetFootprintRevision(RT_CommonInterfaces.IInterfaces revisions, string footprintGuid)
        {
            var items = revisions.AsEnumerable<Rt_EDMS.IULB_ItemRevision>();
            return items
                .FirstOrDefault(r => r.GetGUID() == footprintGuid);
        }

        /// <summary>
        /// Blocks on the argument task with Result, then sends the arguments as the
        /// IntegratedLibrary:PlaceComponent command for the current view. Returns true
        /// unconditionally.
        /// </summary>
        private bool PlaceOnline(ServerPlacementInfo info, string kind)
        {
            var argsTask = GetPlacementCommandArgumentsAsync(kind, info);
            var args = argsTask.Result;
            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:PlaceComponent", ref args, DXP.GlobalVars.Client.GetCurrentView());
            return true;
        }

        /// <summary>
        /// Task.Run with ConfigureAwait(false) lets the footprint-name continuation resume on a
        /// pool thread while this thread waits on Result. A null SelectedSymbol throws here,
        /// whereas the argument builder tolerates it.
        /// </summary>
        private IDragDropObject GetDragDropSchOnline(ServerPlacementInfo info, ILibraryServer libraryServer)
        {
            var footprintNameTask = Task.Run(async () => await GetFootprintNameAsync(info.SelectedFootprint).ConfigureAwait(false));
            var footprintName = footprintNameTask.Result;

            return (IDragDropObject)libraryServer.GetDragDropLibraryComponent(
                $"VaultGUID={info.ServerGuid}|RevisionGUID={info.RevisionGuid}|PartId={info.SelectedSymbol.PartNumber}|CurFootPrint={footprintName}",
                "SCHLIB");
        }

        /// <summary>
        /// Passes the preview's GUID and name together with the fixed content-type GUID. The last
        /// two arguments are null.
        /// </summary>
        private IDragDropObject GetDragDropPcbOnline(ServerPlacementInfo info, ILibraryServer libraryServer, Preview preview)
        {
            return (IDragDropObject)libraryServer.GetDragDropVaultComponent(info.ServerGuid, info.ComponentGuid, info.ComponentHrid, preview.Guid, preview.Name, 
                "CB09A478-E317-11DF-B822-12313F0024A2", null, null);
        }

        /// <summary>
        /// Parameters are set only when the component also implements IDragDropObjectParameters.
        /// The visibility folder is set only when it is non-null. DataReady is set last, after
        /// every other value is in place.
        /// </summary>
        private void FillDragDropSchOffline(RT_DragDrop2.IDragDropOfflineVaultComponent dragAndDropOfflineComponent, ServerPlacementInfo info)
        {
            (dragAndDropOfflineComponent as IDragDropObjectParameters)?.SetAsString(StartTimeAsParameters(info));
            GetRevisionsAndRevisionLinks(info, out var childRevisions, out var childItemRevisionLinks);
            ValidatePlacementInfo(info);
            dragAndDropOfflineComponent.SetVaultGUID(info.ServerGuid);
            dragAndDropOfflineComponent.SetVaultHRID(info.ServerName);
            dragAndDropOfflineComponent.SetRevision(ulbConverter.AluRevisionToUlb(info.ComponentRevision));
            dragAndDropOfflineComponent.SetChildRevisionList(childRevisions);
            dragAndDropOfflineComponent.SetChildRevisionLinkList(childItemRevisionLinks);
            dragAndDropOfflineComponent.SetPartID(info.SymbolPartIndex);
            dragAndDropOfflineComponent.SetFootprintGUID(info.FootprintGuid);
            if (info.ConfigVisibilityFolder != null)
            {
                dragAndDropOfflineComponent.SetConfigVisibilityFolder(ulbConverter.AluFolderToUlb(info.ConfigVisibilityFolder));
            }
            dragAndDropOfflineComponent.SetDataReady(true);
        }

        /// <summary>
        /// Returns the component before it is filled. The fill runs on the synchronization context
        /// captured here, and FromCurrentSynchronizationContext throws InvalidOperationException if
        /// none exists. The second continuation runs only when the fill faults and writes the
        /// exception with Trace.TraceError.
        /// </summary>
        private RT_DragDrop2.IDragDropOfflineVaultComponent GetDragDropSchPcbOffline(System.Threading.Tasks.Task<ServerPlacementInfo> info, ILibraryServer libraryServer)
        {
            var dragAndDropOfflineComponent = libraryServer.GetDragDropOfflineVaultComponent();
            info.ContinueWith(
                FillDragAndDropDetails(info, dragAndDropOfflineComponent), TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(t => System.Diagnostics.Trace.TraceError(t.Exception?.ToString()), TaskContinuationOptions.OnlyOnFaulted);
            return dragAndDropOfflineComponent;
        }

        /// <summary>
        /// Reads info.Result from the captured task rather than from m, which is the same task. If
        /// info faulted, Result rethrows, the fill continuation faults, and the next continuation
        /// logs it.
        /// </summary>
        private System.Action<System.Threading.Tasks.Task<ServerPlacementInfo>> FillDragAndDropDetails(
            System.Threading.Tasks.Task<ServerPlacementInfo> info,
            RT_DragDrop2.IDragDropOfflineVaultComponent dragAndDropOfflineComponent)
        {
            return m =>
            {
                FillDragDropSchOffline(dragAndDropOfflineComponent, info.Result);
            };
        }

        /// <summary>
        /// Throws a plain Exception at the first failed check: a missing component revision, or a
        /// selected symbol or footprint whose file does not exist on disk. Each FilePath is
        /// resolved by blocking on its task with Result.
        /// </summary>
        private void ValidatePlacementInfo(ServerPlacementInfo info)
        {
            if (info.ComponentRevision == null)
                throw (new System.Exception("Revision not found"));
            if (info.SelectedSymbol != null && !System.IO.File.Exists(info.SelectedSymbol.FilePath.Value.Result))
                throw (new System.Exception("Selected Symbol file not found"));
            if (info.SelectedFootprint != null && !System.IO.File.Exists(info.SelectedFootprint.FilePath.Value.Result))
                throw (new System.Exception("Selected Footprint file not found"));
        }

     }
}
