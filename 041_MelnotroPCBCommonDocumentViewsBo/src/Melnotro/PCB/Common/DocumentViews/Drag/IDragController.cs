/*
 * Declares a drag controller that takes a set of draggable items of one type and mouse-state
 * changes.
 */
using System.Collections.Generic;

namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public interface IDragController<T>
    {
         void SetDragObjects(IEnumerable<IDragObject<T>> dragObjects);
		 void ChangeMouseState(MouseState state);
    }
}
