/*
 * Decides whether a generic component can be placed into the document behind the client's current
 * view. It then either places the component directly through the library interface or hands the
 * same data to the GUI manager as a drag-and-drop object. Only the kinds in AllowedTasks pass the
 * check, and direct placement also needs a non-empty template GUID. Both paths flatten the
 * component's parameters into one pipe-separated Key=Value string that includes a computed Comment
 * entry. Direct placement also records analytics before placing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.Search.Common.X2.DragDropObjects;
using Melnotro.GenericComponents.Contracts;
using DXP;
using RT_DragDrop;
using RT_LibraryInterface;
using static Melnotro.Edp.Search.Common.X2.Analytics.GenericComponentsMonitor;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Generics
{
    /// <inheritdoc />
    public class GenericComponentPlacer : IGenericComponentPlacer
    {
        /// <summary>
        /// Document kinds for which placement is offered; it holds only the schematic kind,
        /// compared ignoring case.
        /// </summary>
        private static readonly HashSet<string> AllowedTasks = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            SchKind
        };

        protected const string SchKind = "SCH";
        protected const string PcbKind = "PCB";

        /// <inheritdoc />
        public bool IsPlacementPossible()
        {
            return IsPlacementPossible(GetKind());
        }

        private static bool IsPlacementPossible(string kind)
        {
            return AllowedTasks.Contains(kind);
        }

        private static string GetKind()
        {
            // Any step may be null, and then the kind is null; a null kind is not in AllowedTasks,
            // so with no client, view or document placement is not possible.
            return GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetKind();
        }

        /// <inheritdoc />
        public Task PlaceAsync(GenericComponentPlacementInfo info)
        { 
            GlobalVars.Client.StartServer("LibraryInterface");
            var kind = GetKind();
            if (!IsPlacementPossible(kind) || string.IsNullOrEmpty(info.TemplateGuid))
            {
                // The result is a completed task whose false value is visible only to callers that
                // cast it to Task<bool>, because the method is declared to return a plain Task.
                return Task.FromResult(false);
            }
            // Analytics are recorded only after both checks pass, so rejected attempts are not
            // counted.
            TrackComponentPlaced();
            TrackPlacedComponentType(info.PlacedTemplateType);
            // Place runs synchronously on the calling thread, so the returned task is already
            // complete.
            return Task.FromResult(Place(kind, info));
        }

        private static bool Place(string kind, GenericComponentPlacementInfo info)
        {
            ILibraryInterface libraryInterface = EDP.Utils.GetLibraryInterface();
            if (libraryInterface == null)
            {
                return false;
            }

            switch (kind)
            {
                case SchKind:
                    string templateItemGuid = info.TemplateGuid;
                    // The footprint is optional for schematic placement; without one, an empty
                    // revision GUID is passed.
                    var revisionGuid = info.Footprint?.RevisionGuid ?? string.Empty;
                    var properties = GetParametersString(info.Parameters, templateItemGuid);

                    return libraryInterface.PlaceGenericComponentIntoSchematic(
                        info.Symbol.VaultGuid,
                        info.Symbol.ItemGuid,
                        info.Symbol.RevisionGuid,
                        revisionGuid,
                        templateItemGuid,
                        properties);
                case PcbKind:
                    return libraryInterface.PlaceHWPartIntoPCB(
                        info.Footprint.VaultGuid,
                        info.Footprint.ItemGuid,
                        info.Footprint.RevisionGuid);
                default:
                    return false;
            }
        }

        private static string GetParametersString(IDictionary<string, string> source, string designItemId)
        {
            var commentValue = ParametersBuilder.GetCommentValueForGenericComponent(designItemId, source);
            // This writes the Comment entry into the passed dictionary itself, so the caller's
            // Parameters keep it afterwards and any existing Comment value is replaced.
            source["Comment"] = commentValue;
            // Each pair becomes Key=Value, joined by '|' in the dictionary's enumeration order;
            // for example, entries Value=10k and Comment=R give "Value=10k|Comment=R".
            var result = string.Join("|", source.Select(p => p.Key + "=" + p.Value));
            return result;
        }

        /// <inheritdoc />
        public async Task DragAndDropAsync(GenericComponentPlacementInfo info, uint dragImageHandler)
        {
            await StartDragAndDropAsync(info, dragImageHandler).ConfigureAwait(false);
        }

        private async Task StartDragAndDropAsync(GenericComponentPlacementInfo info, uint dragImageHandler)
        {
            // ConfigureAwait(true) resumes on the caller's synchronization context when there is
            // one, so BeginDragDrop runs on the same context that started the drag.
            var dndObject = await GetDragDropObjectAsync(info, dragImageHandler).ConfigureAwait(true);
            if (dndObject == null)
            {
                return;
            }

            GlobalVars.Client.GetGUIManager().BeginDragDrop(dndObject);
        }

        private Task<IDragDropObject> GetDragDropObjectAsync(GenericComponentPlacementInfo info, uint dragImageHandler)
        {
            var properties = GetParametersString(info.Parameters, info.TemplateGuid);
            var revisionInfo = info.Footprint;

            // A missing footprint becomes empty item and revision GUIDs, as in direct placement.
            IDragDropObject dndObject =
                    new DragDropGenericComponentObject(
                        dragImageHandler,
                        0,
                        info.Symbol.VaultGuid,
                        info.Symbol.ItemGuid,
                        info.Symbol.RevisionGuid,
                        info.TemplateGuid,
                        properties,
                        revisionInfo?.ItemGuid ?? string.Empty,
                        revisionInfo?.RevisionGuid ?? string.Empty);

            // The object is built synchronously and returned as an already completed task.
            return Task.FromResult(dndObject);
        }
    }
}
