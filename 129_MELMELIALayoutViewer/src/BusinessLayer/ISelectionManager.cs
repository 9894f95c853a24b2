using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.Collections;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by SelectionManager.</summary>
    internal interface ISelectionManager
    {
        bool IsAnythingSelected();
        IEnumerable<IHighlightable> GetSelectedItems();
        void ClearSelection();
        void SetSelected(IEnumerable<IHighlightable> selected = null, IEnumerable<IHighlightable> unselected = null);
    }
}
