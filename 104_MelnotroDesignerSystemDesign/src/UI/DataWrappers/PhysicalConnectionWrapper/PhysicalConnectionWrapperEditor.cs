/*
 * Turns wrapper edits into undoable commands executed in the document's command context. Most
 * operations build a PhysicalConnectionEditor or fetch a single command, then run the result
 * through CommandContext.Execute, so several pin and net changes land together in one execution.
 * Property changes go through the imported property command service, optionally after the
 * validation service has been called. Pin mating and removal have separate variants for internal
 * connections, which carry the entries connection with them.
 */
using System;
using System.Linq;
using Linq = System.Linq.Expressions;
using System.ComponentModel.Composition;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Commands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Commands.ConnectionCommands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Commands.NetCommands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Commands.PinCommands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.EntryEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper {
    public class PhysicalConnectionWrapperEditor {

        /// <summary>
        /// Both services are only assigned by MEF import; the constructor does not set them, so the
        /// instance must be composed before any editing method runs.
        /// </summary>
        [Import]
        private IPropertyCommandService propertyCommandService;

        [Import]
        private IValidationService validationService;

        internal PhysicalConnectionWrapperEditor(IDocumentContext documentContext) {
            DocumentContext = documentContext;
        }

        internal IDocumentContext DocumentContext { get; }

        internal ICommandContext CommandContext => DocumentContext.CommandContext;

        /// <summary>
        /// When validate is true, CanSetValue is called first; the property change itself always
        /// goes through the command service in this document's CommandContext.
        /// </summary>
        internal void SetProperty<TObject, TProperty>(TObject obj, TProperty value, Linq.Expression<Func<TObject, TProperty>> projection, bool validate) where TObject : ILogicalObject where TProperty : IEquatable<TProperty> {
            if (validate) {
                validationService.CanSetValue(obj, value, projection);
            }
            propertyCommandService.SetProperty(obj, value, projection, CommandContext);
        }

        internal void RemovePinFromConnection(Pin pin, EntriesConnection entriesConnection) {
            // The editor gathers the unplug commands first, and all of them are executed together
            // afterwards.
            var editor = new PhysicalConnectionEditor(propertyCommandService);
            editor.UnplugPinIfConnected(pin, entriesConnection);
            CommandContext.Execute(editor.Commands);
        }

        internal void SetNetPin(PinPair net, Pin pin, int index, EntriesConnection entriesConnection) {
            var electricalEditor = new PhysicalConnectionEditor(propertyCommandService);
            electricalEditor.SetNetPin(net, pin, index, entriesConnection);
            CommandContext.Execute(electricalEditor.Commands);
        }

        /// <summary>
        /// The logical connection and its document are taken from the entries connection; the new
        /// connection is returned only after the collected commands have been executed.
        /// </summary>
        internal PhysicalConnection CreateConnection(EntriesConnection entriesConnection, params Pin[] pins) {
            PhysicalConnection result;
            
            var logicalConnection = entriesConnection.Connection;
            var logicalDocument = logicalConnection.Document;

            var editor = new PhysicalConnectionEditor(propertyCommandService);
            result = editor.CreateConnection(entriesConnection, logicalConnection, logicalDocument, pins);
            CommandContext.Execute(editor.Commands);

            return result;
        }

        internal void MatePins(Pin pin1, Pin pin2) {
            var command = PhysicalConnectionEditor.GetMatePinsCommand(propertyCommandService, pin1, pin2, false);
            CommandContext.Execute(command);
        }

        internal void InternalMatePins(Pin pin1, Pin pin2, EntriesConnection entriesConnection) {
            var command = InternalPhysicalConnectionEditor.GetMatePinsCommand(propertyCommandService, pin1, pin2, entriesConnection, false);
            CommandContext.Execute(command);
        }

        internal void RemovePinFromInternalConnection(Pin pin, EntriesConnection entriesConnection) {
            var command = InternalPhysicalConnectionEditor.GetRemovePinFromConnectionCommand(propertyCommandService, pin, entriesConnection);
            CommandContext.Execute(command);
        }

        /// <summary>
        /// Moves a pin from the wire it uses in this entries connection onto the given wire, with
        /// all steps executed together. Passing the same wire does nothing, and passing null just
        /// removes the pin from its old wire.
        /// </summary>
        internal void TransferPinToWire(Pin pin, Wire wire, EntriesConnection entriesConnection) {
            var oldWire = pin.GetPhysicalConnection(entriesConnection) as Wire;
            if (ReferenceEquals(oldWire, wire)) {
                return;
            }
            var editor = new PhysicalConnectionEditor(propertyCommandService);
            if (oldWire != null) {
                editor.RemovePin(pin, oldWire);
            }
            if (wire != null) {
                var entry = pin.GetEntry();
                // If the target wire already holds a pin from the same entry, that pin is swapped
                // onto the old wire, which keeps at most one pin per entry on the target;
                // SingleOrDefault throws if the wire holds more than one such pin.
                var pinO = wire.Pins.SingleOrDefault(p => p.GetEntry() == entry);
                if (pinO != null) {
                    editor.RemovePin(pinO, wire);
                    if (oldWire != null) {
                        editor.AddPin(pinO, oldWire);
                    }
                }
                editor.AddPin(pin, wire);
            }
            // Remove and add steps run together only here, so the earlier calls only queue
            // commands.
            CommandContext.Execute(editor.Commands);
        }
    }
}
