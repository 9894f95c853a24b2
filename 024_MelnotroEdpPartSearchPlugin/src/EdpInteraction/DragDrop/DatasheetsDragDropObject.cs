/*
 * Wraps the datasheet URLs of an export request in a COM drag-drop object that the host reads by
 * index and count. The URLs are copied into the object's own list when it is built. When the
 * request is also a drag-drop request, the drag image and source window are taken from its source.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using RT_DragDrop;
using RT_SupplierManager;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DragDrop
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DatasheetsDragDropObject : DragDropObject, IDragDropDataSheets
    {
        private IList<string> Data { get; }

        public DatasheetsDragDropObject(DatasheetsExportRequest request)
        {
            Data = new List<string>(request.DatasheetUrls);

            if (request is IDragDropRequest ddRequest)
            {
                this.SetDragImage(ddRequest.Source.DragImage);
                this.SetSourceWindow(ddRequest.Source.UiElement);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to DataSheetCount() - 1.
        /// </summary>
        public string GetDataSheetURL(int index) => Data[index];

        public int DataSheetCount() => Data.Count;
    }
}
