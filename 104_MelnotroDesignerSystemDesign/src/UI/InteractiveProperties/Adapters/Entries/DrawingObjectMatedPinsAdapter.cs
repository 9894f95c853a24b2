/*
 * Backs one pin row inside a mated-part row: it shows the source pin, its current mate and the
 * list of possible mates, and records a new choice on the wrapper. The source and mated pins are
 * read once, from the wrapper's first and last pins, at construction. For wire connections the
 * mate is a wire rather than a pin, so the ids in the list and in the current value are wire ids.
 * SetMatedPin only writes the chosen key to the wrapper's MatedObjectId.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers.PhysicalConnectionHelper;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.Services.Compare;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries
{
    public class DrawingObjectMatedPinsAdapter : DrawingObjectSupplementalAdapter<PhysicalConnectionWrapper>, IDrawingObjectMatedPinMap
    {
        private readonly Pin fromPin;
        private readonly Pin toPin;
        private readonly PhysicalConnectionWrapperBase netWrapper;
        private readonly LogicalConnection connection;
        /// <summary>
        /// Uses key -1, unlike the parts adapter's empty key, and SetMatedPin passes it to the
        /// wrapper like any other id.
        /// </summary>
        private static readonly KeyValuePair EmptyPin = new KeyValuePair { Key = EmptyId, Value = "No " +
        "Mated Pin" };
        private const int EmptyId = -1;

        public string FromPinName => fromPin?.Name ?? string.Empty;

        public Pin Pin => fromPin;

        public Pin MatedPin => toPin;

        public DrawingObjectMatedPinsAdapter(PhysicalConnectionWrapperBase netWrapper, LogicalConnection logicalConnection, 
            GraphicalObjects.Implementation.ItemsHostDrawingDocumentItem host) : base(host)
        {
            this.netWrapper = netWrapper;
            // Captured once, so later changes to the wrapper's first or last pin are not reflected
            // in Pin, MatedPin or GetMatedPin.
            fromPin = netWrapper.FirstPin;
            toPin = netWrapper.LastPin;
            connection = logicalConnection;
        }

        public string GetPin()
        {
            return PinDescriptionConverter.ConvertTo(fromPin);
        }

        public object GetMatedPin()
        {
            if (connection.IsWire())
            {
                // The current wire is found from the source pin's physical connection; anything
                // that is not a Wire shows as the empty entry.
                var wire = fromPin.GetPhysicalConnection() as Wire;

                return wire != null ? new KeyValuePair
                {
                    Key = wire.Id,
                    Value = PinDescriptionConverter.ConvertToMatedWire(wire, connection)
                } : EmptyPin;
            }

            return toPin != null ? new KeyValuePair
            {
                Key = toPin.Id,
                Value = PinDescriptionConverter.ConvertToMated(toPin, connection)
            } : EmptyPin;
        }

        public void SetMatedPin(object item)
        {
            if(item == null)
                return;

            var pair = (KeyValuePair)item;
            var id = pair.Key;

            // The wrapper is only written when the id changes; choosing the empty entry writes -1.
            if (netWrapper.MatedObjectId != id)
            {
                netWrapper.MatedObjectId = id;
            }
        }

        public KeyValuePair[] GetAvailablePins()
        {
            IEnumerable<KeyValuePair> availablePins = null;
            if (connection.IsWire())
            {
                // Wire rows list every Wire among the connection's physical connections.
                availablePins =
                    connection.GetPhysicalConnections().OfType<Wire>()
                        .Select(
                            wire =>
                                new KeyValuePair
                                {
                                    Key = wire.Id,
                                    Value = PinDescriptionConverter.ConvertToMatedWire(wire, connection)
                                });
            }
            else if (connection.IsHarnessOrCable())
            {
                availablePins = netWrapper.GetAvailablePinsAsLast().Select(pin => new KeyValuePair
                {
                    Key = pin.Id,
                    Value = PinDescriptionConverter.ConvertToMated(pin, connection)
                });
            }
            else
            {
                availablePins = netWrapper.GetAvailablePinsAsLast().Select(pin => new KeyValuePair
                {
                    Key = pin.Id,
                    Value = PinDescriptionConverter.ConvertToMated(pin, connection)
                });
            }
            var comparer = new AlphanumericComparator();
            // Sorting by display text happens before the empty entry is inserted, so the empty
            // entry stays first whatever its text.
            var pairs = availablePins.OrderBy(p => p.Value, comparer).ToList();
            pairs.Insert(0, EmptyPin);
            return pairs.ToArray();
        }
    }
}
