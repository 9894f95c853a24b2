/*
 * Turns the key/value parameters of an export request into ItemParameter objects for a COM
 * drag-drop object, which the host reads by index and count. Drag image and source window are
 * copied from the request's source only when the request is also a drag-drop request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl;
using RT_DragDrop;
using RT_SupplierManager;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DragDrop
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ParametersDragDropObject : DragDropObject, IDragDropParameters
    {
        private IList<ItemParameter> Data { get; }

        public ParametersDragDropObject(ParametersExportRequest request)
        {
            // Each pair becomes a parameter whose name is the key and whose value is the value;
            // the unit is always null. The list is filled once here, so later changes to the
            // request do not reach it.
            Data = new List<ItemParameter>(request.Parameters.Select(item =>
                new ItemParameter(item.Key, item.Value, null)));

            if (request is IDragDropRequest ddRequest)
            {
                this.SetDragImage(ddRequest.Source.DragImage);
                this.SetSourceWindow(ddRequest.Source.UiElement);
            }
        }

        public IItemParameter GetParameter(int index) => Data[index];

        public int ParameterCount() => Data.Count;
    }
}
