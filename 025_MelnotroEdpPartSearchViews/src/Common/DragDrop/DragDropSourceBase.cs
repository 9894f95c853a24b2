using System;
using System.Drawing;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    /// <summary>
    /// Common state for drag sources: the busy indicator shown while the drag runs and the factory
    /// that draws the drag image.
    /// </summary>
    public abstract class DragDropSourceBase
    {
        protected DragDropSourceBase(IBusyIndicator busyIndicator, Func<Bitmap> dragImageCreator)
        {
            BusyIndicator = busyIndicator;
            DragImageCreator = dragImageCreator;
        }

        public IBusyIndicator BusyIndicator { get; set; }

        public Func<Bitmap> DragImageCreator { get; set; }
    }
}
