/*
 * Builds commands that move pins between entries and set a module entry's connection, feeding each
 * one through the inherited AddCommand. A pin's reassignment is expressed as a remove from its
 * current entry followed by an add to the new one. The static GetMovePinsToAnotherEntryCommand
 * uses a throwaway editor to collect these steps into one multi-command, together with any
 * unplugging done by a lazily created PhysicalConnectionEditor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class EntryEditor : BaseLogicalObjectEditor
    {
        private PhysicalConnectionEditor physicalConnectionEditor;

        /// <summary>
        /// Created on first use and given this editor's AddCommand, so the commands it builds land
        /// in the same sequence as this editor's own.
        /// </summary>
        private PhysicalConnectionEditor PhysicalConnectionEditor
        {
            get
            {
                if (physicalConnectionEditor == null) physicalConnectionEditor = new PhysicalConnectionEditor(PropertyCommandService, AddCommand);
                return physicalConnectionEditor;
            }
        }

        internal EntryEditor(IPropertyCommandService propertyCommandService,
            Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        internal void SetModuleEntryConnection(ModuleEntry entry, LogicalConnection connection)
        {
            SetProperty(entry, me => me.Connection, connection);
        }

        internal void AddPinToEntry(Pin pin, BaseEntry entry)
        {
            AddCommand(new AddOrRemovePinToOrFromEntryCommand(entry, pin, AddOrRemoveOperation.Add));
        }

        internal void RemovePinFromEntry(Pin pin, BaseEntry entry)
        {
            AddCommand(new AddOrRemovePinToOrFromEntryCommand(entry, pin, AddOrRemoveOperation.Remove));
        }

        internal void AddPinsToEntry(IEnumerable<Pin> pins, BaseEntry entry)
        {
            pins.Foreach(pin => AddPinToEntry(pin, entry));
        }

        /// <summary>
        /// Does nothing when the pin already belongs to entry. A null entry only detaches the pin,
        /// and a pin with no current entry only gets the add.
        /// </summary>
        internal void SetPinEntry(Pin pin, BaseEntry entry)
        {
            var currenEntry = pin.GetEntry();
            if (currenEntry == entry) return;
            if (currenEntry != null) RemovePinFromEntry(pin, currenEntry);
            if (entry != null) AddPinToEntry(pin, entry);
        }

        public static ICommand GetMovePinsToAnotherEntryCommand(IEnumerable<Pin> pins,
            BaseEntry entry, IPropertyCommandService propertyCommandService)
        {
            // Pins already in the target entry are filtered out, so if none need moving the method
            // returns null rather than an empty command.
            var pinsToMove = pins.Where(p => p.GetEntry() != entry).ToArray();
            if (pinsToMove.IsNullOrEmpty()) return null;
            var e = new EntryEditor(propertyCommandService);
            foreach (var pin in pinsToMove)
            {
                var connection = pin.GetEntriesConnection();
                // The pin is unplugged from its entries connection before its entry changes, so
                // that command comes before the remove and add in the multi-command.
                if (connection != null) e.PhysicalConnectionEditor.UnplugPinIfConnected(pin, connection);
                e.SetPinEntry(pin, entry);
            }
            return e.GetMultiCommand();
        }
    }
}
