/*
 * Starts dragging a component view model by running its drag-and-drop command with a null
 * parameter.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop
{
    public class ComponentDragAndDropManager : DragAndDropManager<ComponentViewModel>
    {
        protected override void StartDragAndDrop(ComponentViewModel item)
        {
            item.DragAndDropCommand.Execute(null);
        }
    }
}
