/*
 * Resizes a module while keeping attached connections in step, then either turns the result into
 * commands or rolls it back. StartEdit snapshots the module's Rect and each child entry's Offset,
 * and opens a MultiConnectionGroupDragBehaviour. Resize then changes the module live and moves
 * connected points through that behaviour. CreateCommands restores the old values and converts the
 * difference from the snapshots into property commands, while cancelling restores the snapshots
 * directly. StartEdit must come first, since the other methods use the fields it fills.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.Common;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Parameters;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
    using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;

    using Melnotro.Infrastructure.Commands.Interfaces;
    using Melnotro.Infrastructure.Commands.ObjectExpressions;
    using Melnotro.Infrastructure.Commands.PropertySets;
    using Melnotro.Infrastructure.ObjectPropertyAccession;

    using PropertyCommandService = Melnotro.Designer.SystemDesign.Commands.PropertyCommands.PropertyCommandService;

    public class ModuleDrawingTool : DrawingTool<ModuleDocumentItem>
    {
        /// <summary>
        /// Optional resize rule taken from the module; when absent, every resize is allowed.
        /// </summary>
        private ModuleResizeBehaviour behaviour;

        [Import]
        private ICollisionService collisionService;

        [Import]
        private IPropertyAccessorProvider propertyAccessorProvider;

        [Import]
        private IPropertyCommandService propertyCommandService;

        /// <summary>
        /// Offset snapshots of the module's entries, keyed by entry and taken in StartEdit.
        /// </summary>
        private Dictionary<ModuleEntryDocumentItem, PropertySet<ModuleEntryDocumentItem>> savedEntrySets;

        /// <summary>
        /// Rect snapshot of the module, taken in StartEdit.
        /// </summary>
        private PropertySet<ModuleDocumentItem> savedModuleState;

        /// <summary>
        /// Moves connection groups attached to the module's entries during a resize; its errors
        /// decide IsValid and the result of Resize.
        /// </summary>
        private MultiConnectionGroupDragBehaviour multiConnectionGroupDragBehaviour;

        public ModuleDrawingTool(DrawingDocumentPage page)
            : base(page, new DrawingToolContext())
        {
            // empty
        }

        public void CreateCommands(CommandBuilder builder)
        {
            // The group drag is finished before the module's state is compared with its snapshot.
            multiConnectionGroupDragBehaviour.EndEdit();

            // get commands to the module placement
            var newState = savedModuleState.Clone();
            // The resized values are captured and the module is reset, so the commands carry it
            // from the old state to the new one.
            newState.Store(Item);

            savedModuleState.ApplyTo(Item);

            builder.AddCommands(propertyCommandService.GetCommands(Item, newState));

            // The same capture, reset and command sequence runs for each entry's Offset.
            foreach (var saved in savedEntrySets)
            {
                var newEntryState = saved.Value.Clone();
                newEntryState.Store(saved.Key);

                saved.Value.ApplyTo(saved.Key);

                builder.AddCommands(propertyCommandService.GetCommands(saved.Key, newEntryState));
            }

            builder.AddInvalidateVisualCommand(Item);
            // A second invalidation targets page collisions.
            builder.AddInvalidateVisualCommand(Item, InvalidateType.TargetPageCollision);
        }

        public bool Resize(Rect rect, int controlPointIndex)
        {
            // Without a resize behaviour the resize is accepted, so only errors from the group
            // drag can make it fail.
            var ok = behaviour?.Execute(rect, controlPointIndex) ?? true;

            // locate connected connection points
            multiConnectionGroupDragBehaviour.BeginDragChildren<ModuleEntryDocumentItem>(Item, ok);

            // A rejected resize still starts and ends the child drag, but leaves Rect unchanged
            // and returns false.
            if (!ok)
            {
                multiConnectionGroupDragBehaviour.EndDrag();
                return false;
            }

            // Rect is set and the children invalidated between BeginDragChildren and EndDrag, so
            // the drag behaviour sees the new geometry.
            this.Item.Rect = rect;
            Item.InvalidateChildren();

            multiConnectionGroupDragBehaviour.EndDrag();

            // True only when the connected groups followed without errors.
            return !multiConnectionGroupDragBehaviour.HasErrors;
        }

        private void Restore()
        {
            multiConnectionGroupDragBehaviour.EndEdit(true);
            savedModuleState.ApplyTo(Item);

            foreach (var saved in savedEntrySets)
            {
                saved.Value.ApplyTo(saved.Key);
            }

            // Collisions are invalidated after the restore so they reflect the restored geometry.
            this.collisionService.InvalidateCollisions();
        }

        public void StartEdit(ModuleDocumentItem module)
        {
            // The module must be non-null and either the first module given or the same one again.
            Contract.Requires<ArgumentException>(module != null);
            Contract.Requires<ArgumentException>(Item == null || Item == module);

            // A repeated call for the same module keeps the first snapshots, so the restore point
            // stays the state from before editing began.
            if (Item == module)
            {
                return;
            }

            // Item is set before the snapshots because both save methods read it.
            this.Item = module;
            this.SaveModuleState();
            this.SaveModuleConnectosState();
            this.behaviour = Item.GetBehaviour<ModuleResizeBehaviour>();
            multiConnectionGroupDragBehaviour = MultiConnectionGroupDragBehaviour.BeginEdit(CompositionService);
        }

        public void Validate()
        {
            multiConnectionGroupDragBehaviour.Invalidate();
            behaviour?.Validate();
        }

        #region Base

        public override bool IsValid()
        {
            // Validity depends only on the group drag, whose behaviour is null before StartEdit.
            return !multiConnectionGroupDragBehaviour.HasErrors;
        }

        protected override void EndToolInternal()
        {
            // empty
        }

        protected override void CancelToolInternal()
        {
            multiConnectionGroupDragBehaviour.EndEdit(true);
            Restore();
        }

        private void SaveModuleConnectosState()
        {
            savedEntrySets = new Dictionary<ModuleEntryDocumentItem, PropertySet<ModuleEntryDocumentItem>>();
            // Only direct children that are module entries are saved, and for each only its
            // Offset.
            foreach (var entry in Item.Children.OfType<ModuleEntryDocumentItem>())
            {
                var per = propertyAccessorProvider.CreatePropertySet<ModuleEntryDocumentItem>();
                per.Trace(item => item.Offset);
                per.Store(entry);

                savedEntrySets.Add(entry, per);
            }
        }

        private void SaveModuleState()
        {
            savedModuleState = propertyAccessorProvider.CreatePropertySet<ModuleDocumentItem>();
            // Only Rect is traced, so other module properties are neither restored nor turned into
            // commands.
            savedModuleState.Trace(item => item.Rect);
            savedModuleState.Store(Item);
        }

        #endregion
    }
}
