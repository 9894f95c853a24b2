/*
 * Pin wrapper for simple connections, where pins are mated to each other directly. MatedObjectId
 * reads and writes the wrapped pin's mate by document id, with -1 standing for no mate. With only
 * two ends, each end is the neighbour of the other, and the direction flag chooses which is which.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using JetBrains.Annotations;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper
{
    public class PinSimpleConnectionPhysicalWrapper : PinPhysicalConnectionWrapper
    {
        /// <summary>
        /// Not inverted, the second pin is the last end and the penultimate pin is the first end.
        /// Inverted, the two swap.
        /// </summary>
        protected override Pin SecondPin => InvertDirection ? FirstPin : LastPin;

        protected override Pin PenultimatePin => InvertDirection ? LastPin : FirstPin;

        internal override int MatedObjectId
        {
            get { return Pin.GetMatedPin()?.Id ?? -1; }

            set
            {
                // An id of -1 passes null to MatePins and clears the mate. Any other id is looked
                // up in the document and cast to Pin.
                var mate = value == -1 ? null : (Pin) EntriesConnection.Document.GetItemById(value);

                Editor.MatePins(Pin, mate);
            }
        }

        public PinSimpleConnectionPhysicalWrapper([NotNull] Pin pin, [NotNull] PhysicalConnection physicalConnection,
            [NotNull] EntriesConnection entriesConnection, [NotNull] PhysicalConnectionWrapperEditor editor)
            : base(pin, physicalConnection, entriesConnection, editor)
        {
        }

        internal override IEnumerable<Pin> GetAvailablePinsAsLast()
        {
            // Candidates depend only on the entry mated to the wrapped pin's entry, not on
            // direction. The result is empty when there is no mated entry.
            var matedEntry = Pin.GetEntry().MatedEntry;

            return matedEntry?.GetPins() ?? System.Linq.Enumerable.Empty<Pin>();
        }
    }
}
