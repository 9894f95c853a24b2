/*
 * Wraps a physical connection between two entries for the UI, exposing its two end pins, net name
 * and designator as editable properties and routing every change to
 * PhysicalConnectionWrapperEditor. The net is treated as a PinPair, so the wrapper has either zero
 * or two pin slots, and InvertDirection swaps which slot counts as the "first" end. Pin setters
 * choose between three actions: mating the new pin to the pin at the other end, placing it
 * directly into a net slot, or unplugging the current pin. The pin choices offered for each end
 * come from the entry facing that end.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper {

    /// <summary>
    /// Holds the wrapped connection, its entries connection and the shared editor, and derives slot
    /// indices from the net's pin count and InvertDirection.
    /// </summary>
    public abstract class PhysicalConnectionWrapperBase {

        public PhysicalConnectionWrapperBase(PhysicalConnection connection, EntriesConnection entriesConnection, PhysicalConnectionWrapperEditor editor) {
            PhysicalConnection = connection;
            EntriesConnection = entriesConnection;
            Editor = editor;
        }

        protected PhysicalConnectionWrapperEditor Editor { get; }

        public PhysicalConnection PhysicalConnection { get; protected set; }

        public LogicalConnection LogicalConnection => EntriesConnection?.Connection;

        internal EntriesConnection EntriesConnection { get; }

        protected PinPair Net => PhysicalConnection?.Net as PinPair;

        /// <summary>
        /// Only a PinPair net counts, so any other net type, or no net, yields zero slots.
        /// </summary>
        private int PinCount {
            get {
                if (Net == null) {
                    return 0;
                } 
                return 2;
            }
        }

        internal bool InvertDirection { get; set; }

        /// <summary>
        /// With two slots, First is 0 and Last is 1, or 1 and 0 when inverted; with no net, the
        /// inverted First index is -1.
        /// </summary>
        protected int FirstPinIndex => InvertDirection ? (PinCount - 1) : 0;

        protected int LastPinIndex => InvertDirection ? 0 : (PinCount - 1);

        /// <summary>
        /// With two slots, Second equals Last and Penultimate equals First, so SecondPin is the pin
        /// at the opposite end from FirstPin.
        /// </summary>
        protected int SecondPinIndex => InvertDirection ? (PinCount - 2) : 1;

        protected int PenultimatePinIndex => InvertDirection ? 1 : (PinCount - 2);

        /// <summary>
        /// Falls back to "No Connection" when the slot is empty or the net is missing.
        /// </summary>
        public virtual string GetFirstPinDescription(bool withComponentOwner = false) {
            return FirstPin?.GetDescription2(withComponentOwner) ?? "No Connection";
        }

        public virtual string GetLastPinDescription(bool withComponentOwner) {
            return LastPin?.GetDescription2(withComponentOwner) ?? "No Connection";
        }

        public abstract Pin FirstPin { get; set; }

        public abstract Pin LastPin { get; set; }

        protected virtual Pin SecondPin => Net?[SecondPinIndex];

        protected virtual Pin PenultimatePin => Net?[PenultimatePinIndex];

        public Component FromPart => FirstPin?.Component;

        public Component ToPart => LastPin?.Component;

        public virtual Module FromModule => FromPart?.Owner as Module;

        public virtual Module ToModule => ToPart?.Owner as Module;

        public virtual string Designator {
            get {
                return PhysicalConnection?.Designator;
            }
            set {
                if (Equals(Designator, value)) {
                    return;
                }
                // Passes true so the editor validates the value before issuing the property
                // command.
                Editor.SetProperty(PhysicalConnection, value, c => c.Designator, true);
            }
        }

        public virtual string NetName {
            get {
                return Net?.Name;
            }
            set {
                if (Equals(NetName, value)) {
                    return;
                }
                // Getter reads Name, but the setter writes DefinedName, so it needs an existing
                // PinPair net to write to.
                if (Net == null) {
                    throw new NullReferenceException();
                }
                Editor.SetProperty(Net, value, net => net.DefinedName, true);
            }
        }

        internal abstract IEnumerable<Pin> GetAvailablePinsAsFirst();

        internal abstract IEnumerable<Pin> GetAvailablePinsAsLast();

        /// <summary>Id of the object the connection's pin is mated to (pin or wire); -1 when not mated.</summary>
        internal virtual int MatedObjectId { get; set; } = -1;

    }

    public class PhysicalConnectionWrapper : PhysicalConnectionWrapperBase {

        public PhysicalConnectionWrapper(PhysicalConnection connection, EntriesConnection entriesConnection, PhysicalConnectionWrapperEditor editor) : base(connection, entriesConnection, editor) { }
        /// <summary>
        /// Indexes Net directly, so reading it requires a PinPair net to be present.
        /// </summary>
        public override Pin FirstPin {
            get {
                return Net[FirstPinIndex];
            }
            set {
                if (Equals(FirstPin, value)) {
                    return;
                }
                // Clearing the end unplugs the current pin from this entries connection instead of
                // writing null into the slot.
                if (value == null) {
                    Editor.RemovePinFromConnection(FirstPin, EntriesConnection);
                    return;
                }
                // When the opposite end already has a pin, the new pin is mated to it; otherwise
                // it is written straight into the first slot with the entries connection.
                if (SecondPin != null) {
                    Editor.MatePins(SecondPin, value);
                }
                else {
                    Editor.SetNetPin(Net, value, FirstPinIndex, EntriesConnection);
                }
            }
        }

        public override Pin LastPin {
            get {
                return Net[LastPinIndex];
            }
            set {
                if (Equals(LastPin, value)) {
                    return;
                }
                if (value == null) {
                    Editor.RemovePinFromConnection(LastPin, EntriesConnection);
                    return;
                }
                // Mirrors FirstPin: a pin at the opposite end is mated to the new value, otherwise
                // the value goes directly into the last slot.
                if (PenultimatePin != null) {
                    Editor.MatePins(PenultimatePin, value);
                }
                else {
                    Editor.SetNetPin(Net, value, LastPinIndex, EntriesConnection);
                }
            }
        }

        internal override IEnumerable<Pin> GetAvailablePinsAsFirst() {
            // Prefers the entry that is mated to the opposite pin's entry; with no opposite pin it
            // uses Entry1, or Entry2 when inverted, and yields an empty sequence if that entry
            // returns no pins.
            var entry = SecondPin?.GetEntry().MatedEntry ?? (InvertDirection ? EntriesConnection.Entry2 : EntriesConnection.Entry1);
            return entry.GetPins() ?? Enumerable.Empty<Pin>();
        }

        internal override IEnumerable<Pin> GetAvailablePinsAsLast() {
            // Same choice for the last end, using Entry2 by default and Entry1 when inverted.
            var entry = PenultimatePin?.GetEntry().MatedEntry ?? (InvertDirection ? EntriesConnection.Entry1 : EntriesConnection.Entry2);
            return entry.GetPins() ?? Enumerable.Empty<Pin>();
        }

    }

}
