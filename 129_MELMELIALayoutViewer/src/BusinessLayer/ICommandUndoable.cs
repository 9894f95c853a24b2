using System.Collections.Generic;
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by CommandBasicZoom, CommandClearSelection, CommandLayersChanged, CommandRotate, CommandScrollZoom, CommandToggleBottomView, CommandViewChanged.</summary>
    internal interface ICommandUndoable
    {
        string CommandText { get; }
        Task UndoAsyc();
        Task RedoAsync();
        bool TryMerge(ICommandUndoable other);
    }
}
