/*
 * Deletes a selection of several items on a drawing page as one edit. The editor applies only when
 * more than one item is being deleted and the exact type of every item has an entry in its
 * registry. On begin, it copies the selected items and reduces them to their root items using each
 * type's root rule. It asks for confirmation when any root is a connection or a connection group,
 * and declining ends the edit as cancelled. On end, it clears the selection and builds commands
 * per root: graphic commands go straight into the shared builder, while logical commands are
 * gathered and appended afterwards as one multi command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.Generics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Rules;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Utils;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Factory;
using Melnotro.Designer.SystemDesign.Interfaces.Services;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Generics;
using Melnotro.Infrastructure.UndoRedo;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects
{
    /// <summary>
    /// Exported through MEF under the IDrawingItemEditor contract; CanEdit decides whether this
    /// editor takes a given edit.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    public class MultiDeleteDrawingItemEditor : DrawingItemEditorBase
    {
        #region IDrawingItemEditor impl.

        /// <summary>
        /// Lookup is by exact runtime type, so a subclass of a registered item type makes this
        /// false; a single selected item also gives false, since Length must be at least 2.
        /// </summary>
        public override bool CanEdit(DrawingDocumentEditingData data) =>
            data.EditingItems.Length > 1 &&
            data.EditingItems.All(item => registeredTypes.ContainsKey(item.Item.GetType())) &&
            data.IsEditingMode(DrawingItemEditingMode.Deleting);

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            // The base call comes first; the lines below read EditingData rather than the data
            // argument.
            base.OnBeginEdit(data);

            EditingItems = EditingData.EditingItems.Select(itemData => itemData.Item).ToArray();
            // Roots must exist before the prompt, because AskConfirmation inspects EditingRoots,
            // not the raw selection.
            EditingRoots = GetEditingRoots();

            // Declining goes through OnEndEdit with cancel true, so the selection is still cleared
            // and the base end-edit still runs.
            if (!AskConfirmation())
                OnEndEdit(cancel: true);
        }

        /// <summary>
        /// Repeats the root pass until a pass drops nothing from the previous set, so chains
        /// collapse fully. For example, if the rules map A to B and B to C within {A, B, C}, the
        /// first pass gives {B, C}, the next gives {C}, and the one after that also gives {C}, so
        /// the loop stops.
        /// </summary>
        private DrawingDocumentItem[] GetEditingRoots()
        {
            var roots = DistinctByItemRoots(EditingItems);
            var prevRoots = roots;

            do
            {
                prevRoots = roots;
                roots = DistinctByItemRoots(roots);
            }
            while (prevRoots.Except(roots).Any());

            return roots;
        }

        /// <summary>
        /// Each item is replaced by its root, judged against the current set, and duplicates are
        /// then merged, so the result is never longer than the input.
        /// </summary>
        DrawingDocumentItem[] DistinctByItemRoots(DrawingDocumentItem[] items) =>
            items.Select(i => GetItemRoot(i, items)).Distinct().ToArray();

        /// <summary>
        /// The roots a rule returns are looked up here again on later passes and in CreateCommands,
        /// so their exact types must be registered too.
        /// </summary>
        DrawingDocumentItem GetItemRoot(DrawingDocumentItem item, DrawingDocumentItem[] items) =>
            registeredTypes[item.GetType()].GetRootRule.GetRoot(item, items);


        /// <summary>
        /// Returns true without prompting when no root is a connection group or a connection;
        /// otherwise the user's answer decides. Only roots are counted, not the original selection.
        /// </summary>
        bool AskConfirmation()
        {
            return EditingRoots.OfType<ConnectionGroupDrawingDocumentItem>().Count() +
                   EditingRoots.OfType<ConnectionDocumentItem>().Count()
                   == 0 || EditingData.UI.Actions.AskConfirmationToDeleteConnection();
        }

        public override void OnEndEdit(bool cancel)
        {
            // The selection is cleared before commands are built, and the base end-edit runs in
            // the finally block even if building or executing the commands throws.
            try
            {
                UnselectItems();
                ExecuteInCurrentContext(CreateCommands, cancel);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// Graphic and logical commands are kept apart: graphic ones go into the shared builder as
        /// each root is visited, and logical ones are collected in a local builder and added last
        /// as one command.
        /// </summary>
        void CreateCommands(CommandBuilder commandBuilder, bool cancel)
        {
            var logicalCommandBuilder = new LogicalCommandBuilder(PropertyCommandService);

            // Ordering by a bool descending puts connection groups first, since true sorts after
            // false; OrderByDescending is stable, so the other roots keep their selection order.
            foreach (var item in EditingRoots.OrderByDescending(i => i.ItemType == DrawingDocumentItemType.ConnectionGroup))
            {
                registeredTypes[item.GetType()].BuildGraphicCommands(commandBuilder, item);
                registeredTypes[item.GetType()].BuildLogicCommands(logicalCommandBuilder,
                    item);
            }

            var multiLogicCommand = logicalCommandBuilder.GetMultiCommand();

            // A null multi command is skipped, leaving only the graphic commands.
            if (multiLogicCommand != null) 
                commandBuilder.AddCommand(multiLogicCommand);
        }
        #endregion

        #region Register helpers

        /// <summary>
        /// Binds one item type T to its graphic action, logical action and root rule; EditingType
        /// becomes typeof(T), which is the registry key.
        /// </summary>
        private class TypeEditorDescription<T> : TypeEditorDescriptor where T : DrawingDocumentItem
        {
            public Action<CommandBuilder, T> GraphicCommandAction { get; }

            public Action<LogicalCommandBuilder, T> LogicCommandAction { get; }

            #region ctor

            public TypeEditorDescription(
                Action<CommandBuilder, T> addCommandAction,
                Action<LogicalCommandBuilder, T> logicCommandAction,
                EditorGetRootRule getRootRule)
            {
                GraphicCommandAction = addCommandAction;
                LogicCommandAction = logicCommandAction;
                GetRootRule = getRootRule;
                EditingType = typeof(T);
            }
            #endregion

            #region TypeEditorDescriptor impl.

            /// <summary>
            /// An 'is' test, so subclasses of T pass too, while the registry lookup that reaches
            /// this descriptor matches T exactly.
            /// </summary>
            public override bool IsSameType(DrawingDocumentItem item) => item is T;

            public override void BuildGraphicCommands(CommandBuilder builder, DrawingDocumentItem item)
            {
                // Items that are not T are ignored, and a null action means the type adds no
                // graphic command.
                if (IsSameType(item))
                    GraphicCommandAction?.Invoke(builder, (T) item);
            }

            public override void BuildLogicCommands(LogicalCommandBuilder builder, DrawingDocumentItem item)
            {
                // Same guard as the graphic side; a null logical action means deleting this type
                // adds no logical command.
                if (IsSameType(item))
                    LogicCommandAction?.Invoke(builder, (T) item);
            }
            #endregion
        }


        /// <summary>
        /// Registry of the item types this editor can delete, keyed by exact type; ToDictionary
        /// throws if two descriptors share a type. Types with a null logical action only get
        /// graphic commands, and connection points have no actions at all, taking part only through
        /// their root rule.
        /// </summary>
        private readonly Dictionary<Type, TypeEditorDescriptor> registeredTypes = new TypeEditorDescriptor[]
        {
            new TypeEditorDescription<ModuleDocumentItem>(

                (b, m) =>
                {
                    b.RemoveModule(m);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<ModuleEntryDocumentItem>(

                (b, m) =>
                {
                    b.RemoveModuleEntryGraphic(m);
                },

                (b, m) =>
                {
                    // Unlike modules, module entries also remove the logical ModuleEntry behind
                    // them.
                    b.RemoveEntry<ModuleEntry>(m.LogicalObject, true);
                },

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<LinkedPropertyDocumentItem>(

                (b, m) =>
                {
                    b.HideLinkedPropertyCommand(m);
                },

                null,

                new EditGetRootAsParentRule()),

			new TypeEditorDescription<ConnectionPointDocumentItem>(

                null,

                null,

                new EditorGetConnectionRootRule()),

			new TypeEditorDescription<ConnectionDocumentItem>(

                (b, m) =>
                {
                    b.DeleteBranchGraphic(m);
                },

                (b, m) =>
                {
                    // With no remaining entries (null or empty), the whole logical connection is
                    // removed; otherwise it is updated to keep only those remaining entries.
                    if (GraphicConnectionHelper.GetRemainEntries(m).IsNullOrEmpty())
                        b.RemoveConnection(m.LogicalConnection);
                    else
                        b.UpdateConnection(m.LogicalConnection, GraphicConnectionHelper.GetRemainEntries(m));
                }, new EditorGetConnectionRootRule()),

            new TypeEditorDescription<ConnectionGroupDrawingDocumentItem>(

                (b, m) =>
                {
                    b.DeleteConnectionGraphic(m);
                },

                (b, m) =>
                {
                    // A connection group removes its whole logical connection, with no
                    // remaining-entries check.
                    b.RemoveConnection(m.LogicalConnection);
                },

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<TextDocumentItem>(

                (b, m) =>
                {
                    // Text, power ports, notes, pictures and the plain shapes below are all
                    // removed the same way, with ModifyAction.Edit, and have no logical side.
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<PowerPortDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<NoteDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<PictureDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<LineDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<CircleDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<RectangleDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<RegionDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule()),

            new TypeEditorDescription<ArcDocumentItem>(

                (b, m) =>
                {
                    b.RemoveItem(m, ModifyAction.Edit);
                },

                null,

                new EditGetRootAsParentRule())

        }.ToDictionary(c => c.EditingType);

        /// <summary>
        /// Filled by OnBeginEdit: the raw selected items and the collapsed roots that commands are
        /// built from; unset until then.
        /// </summary>
        DrawingDocumentItem[] EditingItems { get; set; }
        DrawingDocumentItem[] EditingRoots { get; set; }

        #endregion

        /// <summary>
        /// Common base for the registry entries, so the editor can call any type's actions through
        /// one dictionary without knowing T.
        /// </summary>
        abstract class TypeEditorDescriptor
        {
            public Type EditingType { get; protected set; }

            public EditorGetRootRule GetRootRule { get; protected set; }

            public abstract bool IsSameType(DrawingDocumentItem item);

            public abstract void BuildGraphicCommands(CommandBuilder builder, DrawingDocumentItem item);

            public abstract void BuildLogicCommands(LogicalCommandBuilder builder, DrawingDocumentItem item);
        }
    }
}
