/*
 * Drag source for datasheets. It carries a sequence of datasheet strings, which MakeRequest packs
 * into a DatasheetsDragDropRequest together with the drag image and originating element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class DatasheetsDragDropSource : DragDropSourceBase
    {
        public IEnumerable<string> DatasheetUrls { get; }

        public DatasheetsDragDropSource(IBusyIndicator busyIndicator, Func<Bitmap> dragImageCreator,
            IEnumerable<string> datasheetUrls)
            : base(busyIndicator, dragImageCreator)
        {
            DatasheetUrls = datasheetUrls;
        }

        /// <summary>
        /// Only a null sequence yields no request; an empty sequence still produces one. The drag
        /// image is created now, at drag start.
        /// </summary>
        public DatasheetsDragDropRequest MakeRequest(UIElement sourceElement)
        {
            if (DatasheetUrls == null)
            {
                return null;
            }
            return new DatasheetsDragDropRequest
            {
                DatasheetUrls = DatasheetUrls,
                Source = new DragDropSourceContext(DragImageCreator?.Invoke(), sourceElement)
            };
        }
    }
}
