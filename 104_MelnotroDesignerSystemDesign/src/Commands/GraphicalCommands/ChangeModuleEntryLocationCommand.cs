/*
 * Moves a module entry to a new offset and docking side and can put it back. The previous offset
 * and dock are read from the item in the constructor, so the command must be built before the item
 * is changed. Rollback restores those constructor-time values.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ChangeModuleEntryLocationCommand : CommandBase
    {
        public ChangeModuleEntryLocationCommand(ModuleEntryDocumentItem item, Vector newLocation,
            Dock newDock)
        {
            drawingItem = item;
            oldItemLocation = item.Offset;
            oldItemDock = item.DockedToModuleSide;

            newItemLocation = newLocation;
            newItemDock = newDock;
        }

        public override void Execute()
        {
            drawingItem.Offset = newItemLocation;
            // Offset and dock are always set as a pair, in Execute and in Rollback alike.
            drawingItem.DockedToModuleSide = newItemDock;
        }

        public override void Rollback()
        {
            drawingItem.Offset = oldItemLocation;
            drawingItem.DockedToModuleSide = oldItemDock;
        }

        private readonly ModuleEntryDocumentItem drawingItem;

        private readonly Vector newItemLocation;
        private readonly Vector oldItemLocation;

        private readonly Dock newItemDock;
        private readonly Dock oldItemDock;
    }
}
