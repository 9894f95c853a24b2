/*
 * Edits the physical connections that join pins inside an entries connection, recording every
 * change as a command through the base editor. The static methods each build a fresh editor, run a
 * sequence of pin removals, matings, swaps or connection creations and removals, and return the
 * combined command from GetMultiCommand. Net, entry and pin edits go to lazily created NetEditor,
 * EntryEditor and PinEditor instances, which are handed this editor's AddCommand. Two sets of
 * removed pins and connections persist across calls on one editor. Later lookups therefore treat
 * those items as already gone, and no second removal command is emitted for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.Interfaces.PropertyChange;
using Melnotro.Designer.SystemDesign.LogicalObjects.Comparers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;


namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    internal class PhysicalConnectionEditor : BaseLogicalObjectEditor
    {
        #region Fields

        /// <summary>
        /// Backing field for the NetEditor locator; it stays null until the locator is first read.
        /// </summary>
        private NetEditor netEditor;

        private EntryEditor entryEditor;

        private PinEditor pinEditor;

        //This fields prevent redundant commands on final pin and connection removing
        private readonly HashSet<PhysicalConnection> removedConnections = new HashSet<PhysicalConnection>();

        /// <summary>
        /// Pins in this set are skipped by RemovePin and make GetPhysicalConnectionCheckRemoved
        /// return null, so each pin is detached at most once per editor.
        /// </summary>
        private readonly HashSet<Pin> removedPins = new HashSet<Pin>();

        #endregion

        #region Creation and Initialization

        /// <summary>
        /// The static methods pass only the property service, so their commands are collected here
        /// and returned through GetMultiCommand.
        /// </summary>
        internal PhysicalConnectionEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null) :
            base(propertyCommandService, commandOutputer)
        {
        }

        #region Lazy Locators

        private NetEditor NetEditor
        {
            // Each locator creates its editor on first access and passes AddCommand, so commands
            // from the helper editors go through this editor's AddCommand.
            get { return netEditor ?? (netEditor = new NetEditor(PropertyCommandService, AddCommand)); }
        }

        private EntryEditor EntryEditor
        {
            get { return entryEditor ?? (entryEditor = new EntryEditor(PropertyCommandService, AddCommand)); }
        }

        private PinEditor PinEditor
        {
            get { return pinEditor ?? (pinEditor = new PinEditor(PropertyCommandService, AddCommand)); }
        }

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Only an EntriesConnection container is handled; any other owner type throws
        /// NotImplementedException, so removing a connection owned by anything else fails.
        /// </summary>
        private static string GetPhysicalConnectionsPropertyName(BaseLogicalObject container)
        {
            if (container is EntriesConnection)
                return "PhysicalConnections";
            throw new NotImplementedException();
        }

        #endregion

        #region Connection Editing

        /// <summary>
        /// Creates a connection of the logical connection's type with an id generated by the
        /// document. All given pins go into its net before it is registered under the container's
        /// PhysicalConnections property. With no pins, as in GetCreateConnectionCommand, the
        /// connection starts empty.
        /// </summary>
        internal PhysicalConnection CreateConnection(EntriesConnection entriesConnection,
                                                            LogicalConnection logicalConnection,
                                                            LogicalDocument document,
                                                            params Pin[] pins)
        {
            PhysicalConnection physicalConnection =
                PhysicalConnectionFactory.CreateConnection(logicalConnection.ConnectionType, document.GenObjectId);

            physicalConnection.Net.AddPins(pins);

            AddItem(entriesConnection, physicalConnection, GetPhysicalConnectionsPropertyName(entriesConnection));
            return physicalConnection;
        }

        /// <summary>
        /// A second call for the same connection returns without a command. The owner must
        /// implement IContainer&lt;PhysicalConnection&gt;, or the cast throws.
        /// </summary>
        private void RemoveConnection(PhysicalConnection connection)
        {
            if (removedConnections.Contains(connection))
                return;

            IContainer<PhysicalConnection> container = (IContainer<PhysicalConnection>)connection.Owner;
            RemoveItem(container, connection, GetPhysicalConnectionsPropertyName(connection.Owner));
            removedConnections.Add(connection);
        }

        #endregion

        #region Pin Editing

        internal void AddPin(Pin pin, PhysicalConnection connection)
        {
            NetEditor.AddPin(pin, connection.Net);
        }

        /// <summary>
        /// Returns the connection holding the pin within entriesConnection, or null when the pin or
        /// that connection was already removed by this editor. Callers thus act on the state after
        /// pending edits rather than on the untouched model.
        /// </summary>
        private PhysicalConnection GetPhysicalConnectionCheckRemoved(Pin pin, EntriesConnection entriesConnection)
        {
            if (removedPins.Contains(pin))
                return null;

            PhysicalConnection physicalConnection =
                PinHelper.GetPhysicalConnection(pin, entriesConnection);

            return physicalConnection == null || removedConnections.Contains(physicalConnection)
                ? null
                : physicalConnection;
        }

        private IEnumerable<Pin> GetUnremovedConnectionPins(PhysicalConnection connection)
        {
            // The pin list is filtered lazily, so the removed set is read when the sequence is
            // enumerated, not when this method is called.
            return connection.Pins.Where(p => !removedPins.Contains(p));
        }

        private IEnumerable<Pin> GetOtherUnremovedConnectionPins(PhysicalConnection connection, Pin pin)
        {
            return GetUnremovedConnectionPins(connection).Where(p => p != pin);
        }

        /// <summary>
        /// Marks the pin removed in both branches, so repeat calls do nothing.
        /// </summary>
        internal void RemovePin(Pin pin, PhysicalConnection connection)
        {
            if (removedPins.Contains(pin))
                return;

            // A pin is only detached from the net when the connection is a Wire or when at least
            // two other live pins stay behind. Otherwise the whole connection is removed. Example:
            // with pins A and B, removing A would leave only B, so the connection goes. With A, B
            // and C, removing A leaves B and C, and only the net loses A.
            if (connection is Wire || GetOtherUnremovedConnectionPins(connection, pin).Count() > 1)
                NetEditor.RemovePin(pin, connection.Net);
            else
                RemoveConnection(connection);

            removedPins.Add(pin);
        }

        /// <summary>
        /// The pin is first unplugged from any live connection, so after SetNetPin it belongs to
        /// this net alone.
        /// </summary>
        internal void SetNetPin(PinPair net, Pin pin, int index, EntriesConnection entriesConnection)
        {
            UnplugPinIfConnected(pin, entriesConnection);
            NetEditor.SetNetPin(net, pin, index);
        }

        internal void UnplugPinIfConnected(Pin pin, EntriesConnection entriesConnection)
        {
            PhysicalConnection physicalConnection = GetPhysicalConnectionCheckRemoved(pin, entriesConnection);

            if (physicalConnection == null)
                return;

            RemovePin(pin, physicalConnection);
        }

        /// <summary>
        /// Removes the pin mated to the given pin, not the pin itself. Nothing happens when the pin
        /// has no entries connection, no live connection or no mate.
        /// </summary>
        private void RemoveMatedPinIfExist(Pin pin)
        {
            EntriesConnection entriesConnection = PinHelper.GetEntriesConnection(pin);

            if (entriesConnection == null)
                return;

            PhysicalConnection physicalConnection = GetPhysicalConnectionCheckRemoved(pin, entriesConnection);
            Pin matedPin = physicalConnection == null
                ? null
                : PhysicalConnectionHelper.GetMatedPin(physicalConnection, pin);

            if (matedPin == null)
                return;

            RemovePin(matedPin, physicalConnection);
        }

        #endregion

        #region Mate pins

        /// <summary>
        /// Prefers reuse. If pin1 is connected, pin2 leaves its own connection and joins pin1's. If
        /// only pin2 is connected, pin1 joins pin2's. Only when neither is connected is a new
        /// two-pin connection created. The entries connection comes from pin1's entry and is used
        /// for both lookups.
        /// </summary>
        internal void MatePinsTryToUseExistingConnections(Pin pin1, Pin pin2)
        {
            EntriesConnection entriesConnection = PinHelper.GetEntry(pin1).EntriesConnection;

            PhysicalConnection pin1Connection = GetPhysicalConnectionCheckRemoved(pin1, entriesConnection);
            PhysicalConnection pin2Connection = GetPhysicalConnectionCheckRemoved(pin2, entriesConnection);

            if (pin1Connection != null)
            {
                if (pin2Connection != null)        //Keep pin 1 pin
                    RemovePin(pin2, pin2Connection);
                AddPin(pin2, pin1Connection);
                return;
            }

            if (pin2Connection != null)            //Keep pin 2 pin
            {
                AddPin(pin1, pin2Connection);
                return;
            }

            LogicalConnection logicalConnection = entriesConnection.Connection;
            LogicalDocument document = logicalConnection.Document;
            CreateConnection(entriesConnection, logicalConnection, document, pin1, pin2);
        }

        /// <summary>
        /// Maps the mapping type to the sort order applied to the second pin list; any other type
        /// throws with the type's name as the message.
        /// </summary>
        private OrderMethod PinMappingTypeToOrderMethod(Rt_SystemDesign.PinMappingType pinMappingType)
        {
            switch (pinMappingType)
            {
                case Rt_SystemDesign.PinMappingType.AlphaNumerical:
                    return OrderMethod.Direct;
                
                case Rt_SystemDesign.PinMappingType.AlphaNumericalReverse:
                    return OrderMethod.Reverse;

                case Rt_SystemDesign.PinMappingType.OddEvenSwap:
                    return OrderMethod.OddEvenSwap;

                default:
                    throw new NotImplementedException(string.Format("{0}", pinMappingType));
            }
        }

        /// <summary>
        /// Returns at once when either list is null.
        /// </summary>
        private void MatePins(IEnumerable<Pin> pins1, IEnumerable<Pin> pins2, 
                                    Rt_SystemDesign.PinMappingType mappingType, Action<Pin, Pin> mateMethod)
        {
            if (pins1 == null || pins2 == null)
                return;

            ObjectSorter<Pin> sorter = new ObjectSorter<Pin>(PinComparer.Default);
            // The first list is always sorted directly and the second by the mapping's order. Pins
            // at equal indices are then mated, so lists of 3 and 5 pins give 3 mate calls, and the
            // 2 surplus pins stay unmated.
            Pin[] sortedPins1 = sorter.Sort(pins1, OrderMethod.Direct).ToArray();
            Pin[] sortedPins2 = sorter.Sort(pins2, PinMappingTypeToOrderMethod(mappingType)).ToArray();

            int count = Math.Min(sortedPins1.Length, sortedPins2.Length);

            for (int i = 0; i < count; i++)
            {
                mateMethod(sortedPins1[i], sortedPins2[i]);
            }
        }

        /// <summary>
        /// Applies the reuse-preferring pair mate to each sorted pair.
        /// </summary>
        private void MatePinsTryToUseExistingConnections(IEnumerable<Pin> pins1, IEnumerable<Pin> pins2,
                                                            Rt_SystemDesign.PinMappingType mappingType)
        {
            Action<Pin, Pin> method = (pin1, pin2) => MatePinsTryToUseExistingConnections(pin1, pin2);
            MatePins(pins1, pins2, mappingType, method);
        }

        /// <summary>
        /// Always creates a fresh connection for each pair in direct order.
        /// </summary>
        internal void MatePins(IEnumerable<Pin> pins1, IEnumerable<Pin> pins2,
                                    EntriesConnection entriesConnection, LogicalConnection logicalConnection,
                                    LogicalDocument document)
        {
            Action<Pin, Pin> method = (pin1, pin2) =>
            {
                CreateConnection(entriesConnection, logicalConnection, document, pin1, pin2);
                // Copies the external net name toward the pin without a parent module. If pin1 has
                // none it takes pin2's name; otherwise, if pin2 has none, it takes pin1's. If both
                // have a parent module, nothing is copied.
                if (PinHelper.TryToGetParentModule(pin1) == null)
                    PinEditor.SetExternalNetName(pin1, pin2.ExternalNetName, document);
                else if(PinHelper.TryToGetParentModule(pin2) == null)
                    PinEditor.SetExternalNetName(pin2, pin1.ExternalNetName, document);


            };

            MatePins(pins1, pins2, Rt_SystemDesign.PinMappingType.AlphaNumerical, method);
        }

        #endregion

        #region Swap Pins

        /// <summary>
        /// Exchanges partners, so pin1's mate goes to pin2 and pin2's mate goes to pin1. If only
        /// pin1 has a mate, that mate moves to pin2 and pin1 ends up unmated.
        /// </summary>
        internal void SwapMatedPins(Pin pin1, Pin pin2)
        {
            EntriesConnection entriesConnection = PinHelper.GetEntry(pin1).EntriesConnection;

            PhysicalConnection pin1Connection = GetPhysicalConnectionCheckRemoved(pin1, entriesConnection);
            PhysicalConnection pin2Connection = GetPhysicalConnectionCheckRemoved(pin2, entriesConnection);

            Pin matedPin1 = pin1Connection == null ? null : PhysicalConnectionHelper.GetMatedPin(pin1Connection, pin1);
            Pin matedPin2 = pin2Connection == null ? null : PhysicalConnectionHelper.GetMatedPin(pin2Connection, pin2);

            // Each mated pin that exists is detached first; each is then mated to the other
            // side's pin.
            if (matedPin1 != null)
                RemovePin(matedPin1, pin1Connection);

            if (matedPin2 != null)
                RemovePin(matedPin2, pin2Connection);

            // Both mates are already marked removed here, so the following lookups ignore their
            // old connections and either reuse the other pin's live connection or create a new
            // one.
            if (matedPin1 != null)
                MatePinsTryToUseExistingConnections(pin2, matedPin1);

            if (matedPin2 != null)
                MatePinsTryToUseExistingConnections(pin1, matedPin2);
        }

        /// <summary>
        /// Swaps the pins' places in their nets through NetEditor, not RemovePin. No connection is
        /// deleted and neither pin is marked removed, even if a net briefly holds one pin. If only
        /// one pin is connected, it is detached and the other pin takes its place.
        /// </summary>
        internal void SwapPins(Pin pin1, Pin pin2)
        {
            EntriesConnection entriesConnection = PinHelper.GetEntry(pin1).EntriesConnection;

            PhysicalConnection pin1Connection = GetPhysicalConnectionCheckRemoved(pin1, entriesConnection);
            PhysicalConnection pin2Connection = GetPhysicalConnectionCheckRemoved(pin2, entriesConnection);

            if (pin1Connection != null)
                NetEditor.RemovePin(pin1, pin1Connection.Net);

            if (pin2Connection != null)
                NetEditor.RemovePin(pin2, pin2Connection.Net);

            if (pin1Connection != null)
                AddPin(pin2, pin1Connection);

            if (pin2Connection != null)
                AddPin(pin1, pin2Connection);
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Returns null with no edit when pin1 is already mated to pin2. A null pin2 only detaches
        /// pin1's old mate, which unmates pin1.
        /// </summary>
        public static ICommand GetMatePinsCommand(IPropertyCommandService propertyCommandService, Pin pin1, Pin pin2,
            bool tryToMateOldMatedPins)
        {
            PhysicalConnection pin1PhysicalConnection = PinHelper.GetPhysicalConnection(pin1);
            Pin oldMatedPin = pin1PhysicalConnection == null
                ? null
                : PhysicalConnectionHelper.GetMatedPin(pin1PhysicalConnection, pin1);

            if (oldMatedPin == pin2)
                return null;

            PhysicalConnectionEditor editor =
                new PhysicalConnectionEditor(propertyCommandService);

            if (oldMatedPin != null)
                editor.RemovePin(oldMatedPin, pin1PhysicalConnection);

            if (pin2 != null)
            {

                PhysicalConnection pin2PhysicalConnection = PinHelper.GetPhysicalConnection(pin2);
                // The old mate of pin2 is read before any removal, since afterwards the connection
                // no longer holds it.
                Pin oldMatedPin2 = pin2PhysicalConnection == null
                    ? null
                    : PhysicalConnectionHelper.GetMatedPin(pin2PhysicalConnection, pin2);
                // Detaches pin2 itself, not its mate, so it is free to join pin1's connection.
                if (pin2PhysicalConnection != null)
                    editor.RemovePin(pin2, pin2PhysicalConnection);


                editor.MatePinsTryToUseExistingConnections(pin1, pin2);

                // With both old mates present they are paired up. Example: A–B and C–D mated as
                // A–C gives A–C and D–B.
                if (tryToMateOldMatedPins && oldMatedPin2 != null && oldMatedPin != null)
                    editor.MatePinsTryToUseExistingConnections(oldMatedPin2, oldMatedPin);
            }

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// Null pins are dropped first.
        /// </summary>
        public static ICommand GetMatePinsCommand(IPropertyCommandService propertyCommandService,
            IEnumerable<Pin> fromPinsCollection, IEnumerable<Pin> toPinsCollection,
                                                                    Rt_SystemDesign.PinMappingType mappingType)
        {
            Pin[] fromPins = fromPinsCollection.Where(x => x != null).ToArray();
            Pin[] toPins = toPinsCollection.Where(x => x != null).ToArray();

            // All from pins must share one entry or Single throws. To pins may span entries, but
            // only the first entry is used, and an empty to list throws on index 0.
            BaseEntry fromEntry = fromPins.Select(pin => pin.GetEntry()).Distinct().Single();
            BaseEntry[] toPinsEntries = toPins.Select(pin => pin.GetEntry()).Distinct().ToArray();
            BaseEntry toPinsEntry = toPinsEntries[0];

            PhysicalConnectionEditor editor = new PhysicalConnectionEditor(propertyCommandService);

            //Remove old
            fromPins.Foreach(editor.RemoveMatedPinIfExist);
            // A to pin alone in its connection is left there. This count covers every pin of the
            // connection, removed ones included, unlike the check in RemovePin.
            foreach (Pin pin in toPins)
            {
                EntriesConnection entriesConnection = PinHelper.GetEntriesConnection(pin);
                if (entriesConnection != null)
                {
                    PhysicalConnection physicalConnection = editor.GetPhysicalConnectionCheckRemoved(pin, entriesConnection);
                    if (physicalConnection != null && physicalConnection.Pins.Count() > 1)
                        editor.RemovePin(pin, physicalConnection);
                }
            }

            BaseEntry fromEntryMated = fromEntry.MatedEntry;
            // When the from entry's mated entry is not the to entry, the to pins move into that
            // mated entry and the former mates of the from pins move into the to entry. Both
            // entries then get designator regeneration commands.
            if (fromEntryMated != toPinsEntry)
            {
                toPins.Foreach(pin => editor.EntryEditor.SetPinEntry(pin, fromEntryMated));
                fromPins.Select(pin => pin.GetMatedPin()).Where(matedPin => matedPin != null)
                    .Foreach(pin => editor.EntryEditor.SetPinEntry(pin, toPinsEntry));

                editor.AddCommand(GenEntryDesignatorCommand.Create(fromEntryMated));
                editor.AddCommand(GenEntryDesignatorCommand.Create(toPinsEntry));
            }

            

            // Pairing runs last, after all removals and entry moves, so the lookups see the
            // updated state.
            editor.MatePinsTryToUseExistingConnections(fromPins, toPins, mappingType);

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// Removes the mate of each given pin; pins with no live connection or no mate are skipped.
        /// </summary>
        public static ICommand GetRemoveMatedPinsCommand(IPropertyCommandService propertyCommandService,
            IEnumerable<Pin> pins)
        {
            PhysicalConnectionEditor editor =
                new PhysicalConnectionEditor(propertyCommandService);

            pins.Foreach(editor.RemoveMatedPinIfExist);

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// The logical connection must hold exactly one entries connection or Single throws; the
        /// new physical connection is created with no pins.
        /// </summary>
        public static ICommand GetCreateConnectionCommand(IPropertyCommandService propertyCommandService,
      LogicalConnection logicalConnection)
        {
            EntriesConnection entriesConnection =
                (logicalConnection as IContainer<EntriesConnection>).Items.Single();

            PhysicalConnectionEditor editor =
                new PhysicalConnectionEditor(propertyCommandService);
                
            editor.CreateConnection(entriesConnection, logicalConnection, logicalConnection.Document);

            return editor.GetMultiCommand();
        }

        /// <summary>
        /// Removes the given connection whatever pins it holds; an owner that is not an
        /// EntriesConnection makes the property lookup throw.
        /// </summary>
        public static ICommand GetRemoveConnectionCommand(IPropertyCommandService propertyCommandService, 
                                                            PhysicalConnection physicalConnection)
        { 
            PhysicalConnectionEditor editor =
                new PhysicalConnectionEditor(propertyCommandService);

            editor.RemoveConnection(physicalConnection);

            return editor.GetMultiCommand();
        }

        #endregion
    }
}
