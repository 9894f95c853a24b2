/*
 * Mirrors the docked entries of each selected module across that module. An X flip moves entries
 * on the left and right sides to the opposite side, and a Y flip does the same for entries on the
 * top and bottom sides. For each module, the flipper computes every affected entry's new offset
 * and side and records its old and new state. It then passes that map to ApplyChanges in the base
 * class, which checks collisions, returns the entries to their old state and records the change as
 * property commands. CanFlipByX and CanFlipByY report whether a flip along that axis is allowed;
 * the flip methods themselves do not call them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Infrastructure.Commands.Interfaces;
using Dock = Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Dock;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public class DrawingItemFlipper : DrawingItemMoverBase
    {
        /// <summary>
        /// These side sets are shared by each flip and its matching can-flip check, so both look at
        /// the same entries; entries docked to any other side are left untouched.
        /// </summary>
        private readonly Dock[] affectedHorizontalDocks = new[] { Dock.Left, Dock.Right };
        private readonly Dock[] affectedVerticalDocks = new[] { Dock.Top, Dock.Bottom };

        public void FlipByX(DrawingDocumentItem[] documentItems, ICommandContext commandContext) 
        {
            // A null or empty selection does nothing, and items that are not modules are dropped
            // by the OfType filter below. Each module is validated and committed on its own, so a
            // module whose flip collides does not stop the others.
            if (documentItems.IsNullOrEmpty())
            {
                return;
            }

            foreach (var module in documentItems.OfType<ModuleDocumentItem>().ToArray()) 
            {
                var entryToState = new Dictionary<ModuleEntryDocumentItem, EntryOldToNewState>();
                var affectedEntries = module.Children.OfType<ModuleEntryDocumentItem>().Where(e => affectedHorizontalDocks.Contains(e.DockedToModuleSide)).ToArray();
                var moduleOldRect = module.GetBounds();
                foreach (var entry in affectedEntries) 
                {
                    var oldEntryState = new EntryState(entry.Offset, entry.DockedToModuleSide);
                    // Worked example with a module 100 high: a Left entry at offset (-10, 20) with
                    // width 10 becomes a Right entry at (0, -80), since X gains the width and Y
                    // becomes -|100 - 20|. A Right entry at (5, -30) becomes a Left entry at (-5,
                    // 70), since X loses the width and Y becomes |100 + (-30)|.
                    var newEntryState = new EntryState(
                        entry.DockedToModuleSide == Dock.Left 
                            ? new Vector(entry.Offset.X + entry.Size.Width, -Math.Abs(moduleOldRect.Height - entry.Offset.Y)) 
                            : new Vector(entry.Offset.X - entry.Size.Width, Math.Abs(moduleOldRect.Height + entry.Offset.Y)),
                        entry.DockedToModuleSide == Dock.Left ? Dock.Right : Dock.Left);
                    // The entry takes its new state here at once. ApplyChanges applies it again
                    // for validation and then puts the entry back in its old state before any
                    // command runs.
                    newEntryState.Apply(entry);
                    var stateMap = new EntryOldToNewState(oldEntryState, newEntryState);
                    entryToState.Add(entry, stateMap);
                }
                // ApplyChanges also runs for a module with no affected entries; the map is then
                // empty and no entry command is issued.
                ApplyChanges(commandContext, entryToState, module);
            }
        }

        public void FlipByY(DrawingDocumentItem[] documentItems, ICommandContext commandContext)
        {
            if (documentItems.IsNullOrEmpty())
            {
                return;
            }

            foreach (var module in documentItems.OfType<ModuleDocumentItem>().ToArray())
            {
                var entryToState = new Dictionary<ModuleEntryDocumentItem, EntryOldToNewState>();
                var affectedEntries = module.Children.OfType<ModuleEntryDocumentItem>().Where(e => affectedVerticalDocks.Contains(e.DockedToModuleSide)).ToArray();
                var moduleOldRect = module.GetBounds();
                foreach (var entry in affectedEntries)
                {
                    var oldEntryState = new EntryState(entry.Offset, entry.DockedToModuleSide);
                    // Worked example with a module 50 wide: a Top entry at (10, -8) with height 8
                    // becomes a Bottom entry at (-40, 0), since Y gains the height and X becomes
                    // -|50 - 10|. A Bottom entry at (-20, 4) becomes a Top entry at (30, -4).
                    var newEntryState = new EntryState(
                        entry.DockedToModuleSide == Dock.Top
                            ? new Vector(-Math.Abs(moduleOldRect.Width - entry.Offset.X), entry.Offset.Y + entry.Size.Height)
                            : new Vector(Math.Abs(moduleOldRect.Width + entry.Offset.X), entry.Offset.Y - entry.Size.Height),
                        entry.DockedToModuleSide == Dock.Top ? Dock.Bottom :Dock.Top);
                    newEntryState.Apply(entry);
                    var stateMap = new EntryOldToNewState(oldEntryState, newEntryState);
                    entryToState.Add(entry, stateMap);
                }
                ApplyChanges(commandContext, entryToState, module);
            }
        }

        public bool CanFlipByX(DrawingDocumentItem[] documentItems)
        {
            return CanFlipImpl(documentItems, affectedHorizontalDocks);
        }

        public bool CanFlipByY(DrawingDocumentItem[] documentItems)
        {
            return CanFlipImpl(documentItems, affectedVerticalDocks);
        }

        /// <summary>
        /// A flip is refused when the selection is null or empty, when it holds no module, or when
        /// any selected module has an entry on one of the given sides whose IsEntryClose is true.
        /// Otherwise it is allowed, including when no module has any entry on those sides.
        /// </summary>
        private bool CanFlipImpl(DrawingDocumentItem[] documentItems, Dock[] itemsDocks)
        {
            if (documentItems.IsNullOrEmpty())
            {
                return false;
            }
            var modules = documentItems.OfType<ModuleDocumentItem>().ToArray();
            if (modules.IsNullOrEmpty())
            {
                return false;
            }
            foreach (var module in modules)
            {
                if (module.Children.OfType<ModuleEntryDocumentItem>().ToArray()
                    .Where(e => itemsDocks.Contains(e.DockedToModuleSide)).ToArray()
                    .Any(e => e.IsEntryClose))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
