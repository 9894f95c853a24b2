/*
 * Lets a module entry act as a drop target for connection points. The observable point is the
 * entry pin point, and the direction follows the module side the entry is docked to. Entering is
 * allowed only for a connection point or no item, and never on a system module. Outside a drop it
 * requires the entry to be unconnected, and during a drop it follows the current dropped flag.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special
{
    public sealed class ModuleEntryDragDropBehavior: DragDropHostBehaviorBase<ModuleEntryDocumentItem>
    {
        public override Point? GetObservablePoint(Point lookFrom)
        {
            return new Point?(Container.EntryPinPoint);
        }

        public override Vector GetDirection(Point lookFrom)
        {
            // Bottom maps to Up and Top to Down, Left and Right keep their own direction, and any
            // other dock gives an empty vector.
            switch (Container.DockedToModuleSide)
            {
                case Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Dock.Bottom:
                {
                    return Vectors.Up;
                }

                case Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Dock.Left:
                {
                    return Vectors.Left;
                }

                case Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Dock.Top:
                {
                    return Vectors.Down;
                }

                case Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Dock.Right:
                {
                    return Vectors.Right;
                }

                default:
                {
                    return Vectors.Empty;
                }
            }
        }

        protected override bool CanEnter(DrawingDocumentItem item)
        {
            if (item is ConnectionPointDocumentItem || item == null)
            {
                if (!Container.IsSystem)
                {
                    if (!IsBeginDropping)
                    {
                        return !EntryHelper.IsConnected(Container.LogicalObject);
                    }

                    // While a drop is in progress, entry is accepted only when BeginDrop did not
                    // mark the item as dropped.
                    return !IsVisualDropped;
                }
            }

            return false;
        }

        protected override bool CanDrop(DrawingDocumentItem item, bool isDropped)
        {
            var pin = item as ConnectionPointDocumentItem;
            if (pin == null)
            {
                return false;
            }

            // A real drop needs a drop in progress, IsEntryClose false and a non-system module.
            if (isDropped)
            {
                return IsBeginDropping && !Container.IsEntryClose && !Container.IsSystem;
            }

            // Without a real drop, the pin is accepted only if it already belongs to this entry,
            // compared by reference.
            return (object)pin.PinItem == (object)Container;
        }
    }
}
