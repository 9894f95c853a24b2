/*
 * Places a component into the drawing on behalf of a LogicalCommandBuilder, either into a module
 * or into a compound connection. For a module, it reuses an existing graphical entry that has no
 * parts and a matching or empty designator. Otherwise it builds a new graphical entry with a new
 * logical entry, positions it on the module's right edge and adds it through executed commands.
 * For a compound connection it always creates a fresh logical entry. The builder's AddComponent
 * then receives the component, its logical container and the chosen logical entry.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.Eco.Implementation
{
    internal class EcoObjectCreator
    {
        /// <summary>
        /// Filled by MEF composition rather than by the constructor, so it must be composed before
        /// CreateEntry runs; it applies user defaults to a new graphical entry.
        /// </summary>
        [Import] private IPrimitiveDefaultsService primitiveDefaultsService;

        /// <summary>
        /// Also MEF-imported; creates linked properties for an entry after it has been placed on
        /// the page.
        /// </summary>
        [Import] private ILinkedPropertyCreator propertyCreator;

        internal EcoObjectCreator(DrawingDocument graphicalDocument)
        {
            GraphicalDocument = graphicalDocument;
        }

        private DrawingDocument GraphicalDocument { get; }

        /// <summary>
        /// Both are read through the graphical document on every access, so they follow whatever
        /// logical document and command context it holds at that moment.
        /// </summary>
        private LogicalDocument LogicalDocument => GraphicalDocument.LogicalDocument;
        private ICommandContext CommandContext => GraphicalDocument.CommandContext;

        /// <summary>
        /// An entry qualifies only when it holds no parts and either has no designator or has a
        /// calculated or defined designator that matches the component's under
        /// StringHelper.SameText. Example: a part-free entry with defined designator J1 accepts
        /// component J1.
        /// </summary>
        private static bool IsSuitableCandidateToAddComponent(BaseEntry entry, Component component)
        {
            if (EntryHelper.GetParts(entry).Any())
                return false;

            return string.IsNullOrEmpty(entry.Designator)
                   || StringHelper.SameText(component.Designator, entry.CalculatedDesignator)
                   || StringHelper.SameText(component.Designator, entry.DefinedDesignator);
        }

        private static ModuleEntryDocumentItem FindSuitableEntry(ModuleDocumentItem graphicalModule,
                                                                 Component component)
        {
            // A component without a designator never reuses an entry, so the caller creates a new
            // one.
            if (string.IsNullOrWhiteSpace(component.Designator))
                return null;

            // Takes the first qualifying entry in the module's child order.
            return graphicalModule.Children.OfType<ModuleEntryDocumentItem>()
                                  .FirstOrDefault(entry => IsSuitableCandidateToAddComponent(entry.LogicalObject,
                                                                                             component));
        }

        /// <summary>
        /// Creates a ModuleEntry with a fresh document id and adds it to the module's Entries by
        /// executing a command, so the addition goes through the command context.
        /// </summary>
        private ModuleEntry CreateLogicalEntryByComponent(Component component,
                                                          Module logicalModule)
        {
            var logicalEntry = new ModuleEntry(LogicalDocument.GenObjectId());
            CommandContext.Execute(new AddOrRemoveLogicalObjectCommand<ModuleEntry>(logicalModule,
                                                                                    logicalEntry,
                                                                                    AddOrRemoveOperation.Add,
                                                                                    "Entries"));

            return logicalEntry;
        }

        /// <summary>
        /// Same as the module overload, but adds a ConnectionEntry to the connection's Entries.
        /// </summary>
        private ConnectionEntry CreateLogicalEntryByComponent(Component component,
                                                              CompoundConnection connection)
        {
            var logicalEntry = new ConnectionEntry(LogicalDocument.GenObjectId());
            CommandContext.Execute(new AddOrRemoveLogicalObjectCommand<ConnectionEntry>(connection,
                                                                                        logicalEntry,
                                                                                        AddOrRemoveOperation.Add,
                                                                                        "Entries"));

            return logicalEntry;
        }

        /// <summary>
        /// The order matters. The entry gets its document and defaults first, then its logical
        /// entry, then a default position computed from its sibling entries, and only after that is
        /// it placed on the page and attached to the module.
        /// </summary>
        private ModuleEntryDocumentItem CreateEntry(ModuleDocumentItem graphicalModule, Component component)
        {
            var graphicalEntry = new ModuleEntryDocumentItem(GraphicalDocument.GenItemId())
            {
                Document = GraphicalDocument
            };
            primitiveDefaultsService.SetUserDefaultsToPrimitive(graphicalEntry);
            graphicalEntry.LogicalObject = CreateLogicalEntryByComponent(component,
                                                                         graphicalModule.LogicalObject);

            // The position is chosen before the entry joins the module's children, so the entry's
            // own location is not counted among the occupied slots.
            SetGraphicalEntryPositionByDefault(graphicalEntry, graphicalModule);
            PlaceGraphicalEntryToModuleByCommands(graphicalEntry, graphicalModule);

            return graphicalEntry;
        }

        internal void PutComponentToModule(Component component,
                                           ModuleDocumentItem graphicalModule,
                                           LogicalCommandBuilder editor)
        {
            // An existing entry is preferred; CreateEntry runs only when no suitable entry exists.
            var graphicalEntry = FindSuitableEntry(graphicalModule, component) ?? CreateEntry(graphicalModule,
                                                                                              component);

            editor.AddComponent(component, graphicalModule.LogicalObject, graphicalEntry.LogicalObject);
        }

        internal void PutComponentToConnection(Component component,
                                               CompoundConnection connection,
                                               LogicalCommandBuilder editor)
        {
            // Connections never reuse entries: each component gets its own ConnectionEntry.
            var logicalEntry = CreateLogicalEntryByComponent(component, connection);

            editor.AddComponent(component, connection, logicalEntry);
        }

        internal void PutComponentToDocumentItem(Component component,
                                                 DrawingDocumentItem documentItem,
                                                 LogicalCommandBuilder editor)
        {
            // Only modules and compound connections are handled. Any other item, or a connection
            // whose logical object is not a CompoundConnection, falls through to the exception.
            switch (documentItem)
            {
                case ModuleDocumentItem graphicalModule:
                    PutComponentToModule(component, graphicalModule, editor);
                    return;
                case ConnectionDocumentItemBase _:
                    var logicalConnection =
                        GraphicConnectionHelper.GetLogicalConnection((ConnectionDocumentItemBase)documentItem);
                    switch (logicalConnection)
                    {
                        case CompoundConnection connection:
                            PutComponentToConnection(component, connection, editor);
                            return;
                    }

                    break;
            }

            throw new NotImplementedException($"Invalid Document Item Type to add Component: {documentItem.GetType()}");
        }

        private void PlaceGraphicalEntryToModuleByCommands(ModuleEntryDocumentItem graphicalEntry,
                                                           ModuleDocumentItem graphicalModule)
        {
            // The entry is added to the module's page first and then made a child of the module
            // with automatic placement. Linked properties are created after both steps, and a
            // visual invalidation command ends the sequence.
            CommandContext.Execute(new AddOrRemoveDocumentItemCommand(graphicalModule.Page,
                                                                      graphicalEntry,
                                                                      AddOrRemoveOperation.Add));

            CommandContext.Execute(new AddOrRemoveChildrenCommand(ModifyAction.Add,
                                                                  graphicalModule,
                                                                  graphicalEntry,
                                                                  Placement.AutoPosition));
            propertyCreator.Create(graphicalModule.Page, graphicalEntry);
            CommandContext.Execute(new InvalidateVisualCommand(GraphicalDocument, graphicalEntry));
        }

        /// <summary>
        /// Looks for a free slot on the module's right edge. It starts one entry height above the
        /// bottom and moves up by the entry height plus one each step. Example: with Top 0, Bottom
        /// 100 and entry height 20 it tries y = 80, 59, 38, 17; if all are taken, the entry falls
        /// back to y 80, on top of the lowest slot.
        /// </summary>
        internal static void SetGraphicalEntryPositionByDefault(ModuleEntryDocumentItem graphicalEntry,
                                                                ModuleDocumentItem graphicalModule)
        {
            var existsOffsets = graphicalModule.Children.OfType<ModuleEntryDocumentItem>()
                                               .Select(c => c.Location)
                                               .ToArray();
            var moduleBound = graphicalModule.GetBounds();
            var entryHeight = graphicalEntry.GetBounds().Height;

            // The loop stops before Top, so every slot tried starts strictly below the module's
            // top.
            for (var moveYOff = moduleBound.Bottom - entryHeight; moveYOff > moduleBound.Top; moveYOff -= entryHeight + 1)
            {
                var trialOffset = new Point(moduleBound.Right, moveYOff);

                // A slot is taken only when it equals an existing entry's Location exactly.
                if (existsOffsets.Contains(trialOffset))
                    continue;

                graphicalEntry.DockedToModuleSide = Dock.Right;
                // The offset is relative to the module's bottom-right corner; for the first slot
                // it is (0, -entryHeight).
                graphicalEntry.Offset = trialOffset - moduleBound.BottomRight;

                return;
            }

            // No free slot was found, so the entry is docked right at the lowest slot anyway.
            graphicalEntry.DockedToModuleSide = Dock.Right;
            var defaultExternalLocation = new Point(moduleBound.Right, moduleBound.Bottom - entryHeight);
            graphicalEntry.Offset = defaultExternalLocation - moduleBound.BottomRight;
        }
    }
}
