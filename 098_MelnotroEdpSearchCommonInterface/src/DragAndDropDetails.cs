/*
 * Carries the data of one drag-and-drop gesture: a native source element handle, a drag image
 * value, and the schematic, symbol part index, PCB and simulation previews as tasks that may still
 * be pending, so a consumer awaits them before use. Every member except Precision is fixed at
 * construction.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

namespace Melnotro.Edp.Search.Common.Interfaces
{
    public class DragAndDropDetails
    {
        /// <summary>
        /// No argument is checked, so null tasks are stored as given.
        /// </summary>
        public DragAndDropDetails(IntPtr sourceElement, uint dragImage, Task<SchPreview> schPreview,
            Task<int> symbolPartIndex, Task<PcbPreview> pcbPreview, Task<SimPreview> simPreview)
        {
            SourceElement = sourceElement;
            DragImage = dragImage;
            SchPreview = schPreview;
            SymbolPartIndex = symbolPartIndex;
            PcbPreview = pcbPreview;
            SimPreview = simPreview;
        }

        public IntPtr SourceElement { get; }
        public uint DragImage { get; }
        public Task<SchPreview> SchPreview { get; }
        public Task<int> SymbolPartIndex { get; }
        public Task<PcbPreview> PcbPreview { get; }
        public Task<SimPreview> SimPreview { get; }

        /// <summary>
        /// Snap precision handed to the library place objects.
        /// </summary>
        public double Precision { get; set; }
    }
}
