/*
 * Holds the shared commit step for services that move module entries. A subclass builds a map from
 * each entry to its old and new offset and side, optionally adding a change to the module's
 * rectangle and rotation index. ApplyChanges then checks the new layout for collisions and records
 * it through an ICommandContext transaction. Initialize must run first, because ApplyChanges and
 * ValidateCollision dereference the services set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public abstract class DrawingItemMoverBase
    {
        /// <summary>
        /// Set only by Initialize and null until then.
        /// </summary>
        protected IPropertyCommandService PropertyCommandService { get; set; }

        protected ICollisionService CollisionService { get; set; }

        public void Initialize(IPropertyCommandService propertyService, ICollisionService itemCollisionService) 
        {
            PropertyCommandService = propertyService;
            CollisionService = itemCollisionService;
        }

        /// <summary>
        /// When ignoreValidation is true, isInBounds stays true and the commands run without any
        /// collision check. Collisions are invalidated at the start, after the old state is
        /// restored, and after the transaction, around each change of layout.
        /// </summary>
        protected void ApplyChanges(ICommandContext commandContext, Dictionary<ModuleEntryDocumentItem, EntryOldToNewState> entryToStateMap, ModuleDocumentItem module, ModuleOldStateToNewState? moduleStateMap = null, bool ignoreValidation = false) 
        {
            CollisionService.InvalidateCollisions();
            var isInBounds = true;
            if (!ignoreValidation)
            {
                // All entries are placed in their new state, each is checked against that layout,
                // and then the module is checked as a whole; any collision cancels every change to
                // this module.
                foreach (var entryMap in entryToStateMap)
                {
                    entryMap.Value.NewState.Apply(entryMap.Key);
                }
                isInBounds = entryToStateMap.Keys.All(ValidateCollision) &&
                             !CollisionService.HasCollisions(module, true);
            }

            // restore the original state before executing the commands
            foreach (var entryMap in entryToStateMap)
            {
                // The old values are put back first so that each command moves a property from its
                // old value to its new one. With skipIfPropertyValuesAreSame set, a property still
                // holding the new value would compare equal and its command could be skipped.
                entryMap.Value.OldState.Apply(entryMap.Key);
            }
            if (moduleStateMap.HasValue) 
            {
                module.Rect = moduleStateMap.Value.OldRect;
                module.RotationPointIndex = moduleStateMap.Value.OldRotationIndex;
            }

            CollisionService.InvalidateCollisions();
            if (isInBounds)
            {
                try
                {
                    // Module commands run first, then for each entry its side, its offset and a
                    // visual invalidation. All of them share one transaction, so they commit or
                    // roll back together.
                    commandContext.BeginTransaction();
                    if (moduleStateMap.HasValue) 
                    {
                        commandContext.Execute(PropertyCommandService.GetCommand(module, moduleStateMap.Value.NewRect, m => m.Rect, skipIfPropertyValuesAreSame: true));
                        commandContext.Execute(PropertyCommandService.GetCommand(module, moduleStateMap.Value.RotationIndex as int?, m => m.RotationPointIndex, skipIfPropertyValuesAreSame: true));
                    }

                    foreach (var entryMap in entryToStateMap)
                    {
                        commandContext.Execute(PropertyCommandService.GetCommand(entryMap.Key, entryMap.Value.NewState.Dock, e => e.DockedToModuleSide, skipIfPropertyValuesAreSame: true));
                        commandContext.Execute(PropertyCommandService.GetCommand(entryMap.Key, entryMap.Value.NewState.Offset, e => e.Offset, skipIfPropertyValuesAreSame: true));
                        commandContext.Execute(new InvalidateVisualCommand(module.Document, module));
                    }

                    commandContext.CommitTransaction();
                }
                catch (Exception)
                {
                    // On any failure the transaction is rolled back and the exception is rethrown
                    // to the caller; the finally block still clears the collision state.
                    commandContext.RollbackTransaction();
                    throw;
                }
                finally
                {
                    CollisionService.InvalidateCollisions();
                }
            }
        }

        /// <summary>
        /// Returns false for an entry whose parent is not a module, which makes ApplyChanges cancel
        /// the whole module's change. The HasCollisions flag is false here, while the module-wide
        /// check in ApplyChanges passes true.
        /// </summary>
        protected bool ValidateCollision(ModuleEntryDocumentItem entry)
        {
            if (entry.Parent is ModuleDocumentItem module)
            {
                // The entry is already in its new state, as are the other entries being changed.
                return !CollisionService.HasCollisions(module, false);
            }
            return false;
        }
    }
}
