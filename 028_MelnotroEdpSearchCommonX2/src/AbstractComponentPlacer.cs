/*
 * Base for placers that put a library component into the active document, either by a direct
 * placement call or by a drag-and-drop operation. Placement is allowed only when the current
 * view's owner document reports kind SCH or PCB, compared case-insensitively. Subclasses supply
 * PlaceAsync and build the drag object. StartDragAndDropAsync then attaches the source window and
 * drag image to that object and hands it to the GUI manager.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public abstract class AbstractComponentPlacer<T> : IComponentPlacer<T>
        where T : PlacementInfo
    {
        protected const string SchKind = "SCH";
        protected const string PcbKind = "PCB";

        private static readonly HashSet<string> AllowedTasks = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            SchKind, PcbKind
        };

        public abstract Task PlaceAsync(T info);

        protected abstract Task<RT_DragDrop.IDragDropObject> GetDragDropObjectAsync(Task<T> info, DragAndDropDetails dragAndDropDetails);

        protected string GetDocumentKind()
        {
            // Returns null when there is no client, view or owner document, and a null kind then
            // fails the IsPlacementPosible check.
            return DXP.GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetKind();
        }

        protected bool IsPlacementPosible(string documentKind)
        {
            return AllowedTasks.Contains(documentKind);
        }

        public bool IsPlacementPosible()
        {
            return IsPlacementPosible(GetDocumentKind());
        }

        public async Task StartDragAndDropAsync(Task<T> info, DragAndDropDetails dragAndDropDetails)
        {
            var dragDrop = await GetDragDropObjectAsync(info, dragAndDropDetails);
            // A null object means the subclass declined, for example because the document kind is
            // unsupported, so no drag is started.
            if (dragDrop == null)
            {
                return;
            }

            dragDrop.SetSourceWindow(dragAndDropDetails.SourceElement);
            dragDrop.SetDragImage(dragAndDropDetails.DragImage);
            DXP.GlobalVars.Client.GetGUIManager().BeginDragDrop(dragDrop);
        }

        protected string StartTimeAsParameters(PlacementInfo info)
        {
            var parameters = new DXP.ParameterList();
            parameters.AddParameter("StartTime", info.StartTime.ToString("o"));
            return parameters.ToString();
        }
    }
}
