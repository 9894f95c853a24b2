/*
 * Presents a PhysicalConnectionWrapper to the property panel as a net with a name, a designator
 * and two end pins. Setters write straight to the wrapper. The pin setters also send a
 * DrawingPrimitiveChangedMessage through the document context. Pin choices come from
 * CompoundConnectionEditor when the logical connection is a harness or cable, and otherwise from
 * the wrapper's own first and last candidate lists. Each list becomes KeyValuePair items keyed by
 * pin Id and led by EmptyPin. A chosen item is mapped back by finding its key in a freshly fetched
 * list from the same source.
 */
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection
{
    using KeyValuePair = global::Rt_SystemDesign.KeyValuePair;

    public class ConnectionNetDrawingObjectAdapter :
        DrawingObjectSupplementalAdapter<PhysicalConnectionWrapper>, IDrawingObjectConnectionNet
    {
        /// <summary>
        /// Key of the EmptyPin choice shown at the top of both pin lists.
        /// </summary>
        private const int EmptyId = int.MinValue;

        public static readonly KeyValuePair EmptyPin = new KeyValuePair
        {
            Key = EmptyId,
            Value = "No Pin"
        };

        private readonly PhysicalConnectionWrapper netWrapper;

        internal ConnectionNetDrawingObjectAdapter(ItemsHostDrawingDocumentItem host,
            PhysicalConnectionWrapper netWrapper)
            : base(host)
        {
            this.netWrapper = netWrapper;
            // DomainObject exposes the same wrapper instance that the private field holds.
            DomainObject = netWrapper;
            // Null when the host or its document is missing; the pin setters send their messages
            // through this context.
            DocumentContext = host?.Document?.Context;
        }

        private IDocumentContext DocumentContext { get; }

        public PhysicalConnectionWrapper DomainObject { get; }

        public KeyValuePair[] GetFromPins()
        {
            return GetPins(GetAvailablePinsFrom());
        }

        public string GetNetFromName()
        {
            var pin = DomainObject?.FirstPin;
            // Null when there is no wrapper or no first pin.
            return pin != null ? DescriptionHelper.GetExternalNetDescription(pin) : null;
        }

        public string GetNetName()
        {
            // A null or empty net name reads as "No net".
            return string.IsNullOrEmpty(netWrapper.NetName) ? "No net" : netWrapper.NetName;
        }

        public string GetNetToName()
        {
            var pin = DomainObject?.LastPin;
            return pin != null ? DescriptionHelper.GetExternalNetDescription(pin) : null;
        }

        public string GetDesignator()
        {
            return netWrapper.Designator;
        }

        public void SetDesignator(string designator)
        {
            netWrapper.Designator = designator;
        }

        public object GetPinFrom()
        {
            // With no first pin the panel gets EmptyPin, whose text is "No Pin".
            return netWrapper.FirstPin == null ? EmptyPin : PinToCollectionItem(netWrapper.FirstPin);
        }

        public string GetPinFromName()
        {
            return DomainObject != null ? DescriptionHelper.GetDescription2(DomainObject.FirstPin) : null;
        }

        public object GetPinTo()
        {
            return netWrapper.LastPin == null ? EmptyPin : PinToCollectionItem(netWrapper.LastPin);
        }

        public string GetPinToName()
        {
            return DomainObject != null ? DescriptionHelper.GetDescription2(DomainObject.LastPin) : null;
        }

        public KeyValuePair[] GetToPins()
        {
            return GetPins(GetAvailablePinsTo());
        }

        public void SetNetName(string name)
        {
            netWrapper.NetName = name;
        }

        public void SetPinFrom(object value)
        {
            if (value == null)
            {
                // A null selection leaves FirstPin unchanged but still sends the change message.
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            // Picking EmptyPin clears FirstPin unless some available pin has Id int.MinValue,
            // because the lookup returns null when no pin matches.
            netWrapper.FirstPin = GetNewPinValue(GetAvailablePinsFrom(), value);
            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        private IEnumerable<Pin> GetAvailablePinsFrom()
        {
            // Harness and cable connections take their candidates from the physical connection;
            // other connections ask the wrapper for pins valid as the first end.
            return ConnectionHelper.IsHarnessOrCable(netWrapper.LogicalConnection)
                ? CompoundConnectionEditor.GetAvailablePins1(netWrapper.PhysicalConnection)
                : netWrapper.GetAvailablePinsAsFirst();
        }

        private IEnumerable<Pin> GetAvailablePinsTo()
        {
            return ConnectionHelper.IsHarnessOrCable(netWrapper.LogicalConnection)
                ? CompoundConnectionEditor.GetAvailablePins2(netWrapper.PhysicalConnection)
                : netWrapper.GetAvailablePinsAsLast();
        }

        public void SetPinTo(object value)
        {
            if (value == null)
            {
                // As in SetPinFrom, a null selection changes nothing but still notifies.
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            netWrapper.LastPin = GetNewPinValue(GetAvailablePinsTo(), value);
            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        private Pin GetNewPinValue(IEnumerable<Pin> availablePins, object item)
        {
            // Callers already return early on null; this guard covers any other caller.
            if (item == null)
                return null;

            // The item must be a KeyValuePair, otherwise the cast throws.
            var pinId = ((KeyValuePair)item).Key;
            return availablePins
                .FirstOrDefault(pin => pin.Id == pinId);
        }

        private KeyValuePair[] GetPins(IEnumerable<Pin> availablePins)
        {
            // For available pins with Ids 5 and 9 the result is [EmptyPin, 5, 9], with EmptyPin
            // inserted at index 0.
            var pins = availablePins.Select(PinToCollectionItem).ToList();
            pins.Insert(0, EmptyPin);
            return pins.ToArray();
        }

        private KeyValuePair PinToCollectionItem(Pin pin)
        {
            // Item text comes from GetDescription2 with its second argument set to true, while
            // GetPinFromName and GetPinToName call it without that argument.
            return new KeyValuePair
            {
                Key = pin.Id,
                Value = DescriptionHelper.GetDescription2(pin, true)
            };
        }

        public int GetPhysicalConnectionId()
        {
            return netWrapper.PhysicalConnection.Id;
        }
    }
}
