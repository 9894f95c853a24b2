/*
 * Wraps one pin's side of a physical connection. The first end is always the wrapped pin and
 * cannot be reassigned. The last end is read from the net and edited through the editor. Available
 * pins can be offered only for the last end.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using JetBrains.Annotations;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper
{
    public class PinPhysicalConnectionWrapper : PhysicalConnectionWrapperBase
    {
        [NotNull]
        protected Pin Pin { get; }

        public override Pin FirstPin
        {
            get { return Pin; }

            set { throw new System.NotImplementedException(); }
        }

        public override Pin LastPin
        {
            get
            {
                // The net may be null, for example before a connection exists, and then there is
                // no last pin.
                return Net?[LastPinIndex];
            }

            set
            {
                if (Equals(LastPin, value))
                {
                    return;
                }

                // Clearing the last end removes that pin from the connection instead of leaving an
                // empty slot.
                if (value == null)
                {
                    Editor.RemovePinFromConnection(LastPin, EntriesConnection);
                    return;
                }

                if (PenultimatePin != null)
                {
                    // With a penultimate pin present, the new pin is mated to it directly. Unlike
                    // the internal wrapper, this does not pass the entries connection.
                    Editor.MatePins(PenultimatePin, value);
                    return;
                }

                Editor.SetNetPin(Net, value, LastPinIndex, EntriesConnection);
            }
        }

        public PinPhysicalConnectionWrapper([NotNull] Pin pin, [NotNull] PhysicalConnection physicalConnection,
            [NotNull] EntriesConnection entriesConnection, [NotNull] PhysicalConnectionWrapperEditor editor)
            : base(physicalConnection, entriesConnection, editor)
        {
            Pin = pin;
        }

        internal override IEnumerable<Pin> GetAvailablePinsAsFirst()
        {
            throw new System.NotImplementedException();
        }

        internal override IEnumerable<Pin> GetAvailablePinsAsLast()
        {
            // Candidates come from the entry mated to the penultimate pin's entry. With no
            // penultimate pin, they come from Entry1 when the direction is inverted and from
            // Entry2 otherwise. A null pin list becomes empty.
            var entry = PenultimatePin?.GetEntry().MatedEntry ?? (InvertDirection ? EntriesConnection.Entry1 : EntriesConnection.Entry2);
            return entry.GetPins() ?? System.Linq.Enumerable.Empty<Pin>();
        }
    }
}
