/*
 * Backs one mated-part row in the properties panel: it shows the source part, the parts its pins
 * can mate with, and the current mated part, and it turns a new choice into a mate or unmate
 * command. Wire connections are shown read-only as a single Wires entry. A part change is executed
 * through the document's command context, any detail-view bookmark is moved to the new pair, and a
 * DrawingPrimitiveChangedMessage is sent. The detail-view flag is simply whether a (fromPart,
 * toPart) bookmark exists in the shared BookmarkManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries
{
    public class DrawingObjectMatedPartsAdapter : IDrawingObjectMatedPartMap
    {
        private readonly Component fromPart;
        /// <summary>
        /// Not readonly: SetMatedPart replaces it after a successful command, and bookmark lookups
        /// use its current value.
        /// </summary>
        private Component toPart;
        private readonly DrawingObjectMatedPinsAdapter[] matedPinsCollection;
        private readonly LogicalConnection connection;
        /// <summary>
        /// Key of the No Mated Part entry, while WiresId keys the Wires entry; SetMatedPart tells
        /// these choices apart only by their keys.
        /// </summary>
        private const int EmptyId = Int32.MinValue;
        private const int WiresId = -1;
        private readonly BookmarkManager<Component> bookmarkManager;
        private readonly IPropertyCommandService propertyCommandService;
        public static readonly KeyValuePair EmptyPart = new KeyValuePair { Key = EmptyId, Value = "No Mated " + "Part" };

        private IDocumentContext DocumentContext { get; }
        private ICommandContext CommandContext => DocumentContext.CommandContext;

        /// <summary>
        /// Built on each read: with designator W1 the text is "Wires (W1)", and with no connection
        /// it is just "Wires".
        /// </summary>
        private KeyValuePair WirePart => new KeyValuePair { Key = WiresId, Value = "Wires" + (connection != null ? $" ({connection.Designator})" : string.Empty) };

        /// <summary>
        /// FromPins and ToPins come from the same pin adapters in the same order, and MapPins
        /// passes both on together.
        /// </summary>
        public IEnumerable<Pin> FromPins => matedPinsCollection.Select(x => x.Pin);

        public IEnumerable<Pin> ToPins => matedPinsCollection.Select(x => x.MatedPin);

        protected bool IsWireConnectionType => connection?.IsWire() ?? false;

        public DrawingObjectMatedPartsAdapter(Component fromPart, Component toPart,
            DrawingObjectMatedPinsAdapter[] matedPinsCollection, LogicalConnection connection, MatedPartsAdapterParams adapterParams)
        {
            this.fromPart = fromPart;
            this.toPart = toPart;
            this.connection = connection;
            this.matedPinsCollection = matedPinsCollection;
            this.bookmarkManager = adapterParams.BookmarkManager;
            this.propertyCommandService = adapterParams.PropertyCommandService;
            this.DocumentContext = adapterParams.DocumentContext;
        }

        private IEnumerable<Component> GetAvailablePartsForMapping()
        {
            return PhysicalConnectionWrapperFactory.GetAvailablePartsForMapping(FromPins);
        }

        public KeyValuePair[] GetAvailableParts()
        {
            if (IsWireConnectionType)
            {
                return new[] { WirePart };
            }

            var components = GetAvailablePartsForMapping().ToArray();
            var availableParts = new List<KeyValuePair>();
            foreach (var component in components)
            {
                var pair = GetMatedPartImpl(component);
                if (pair != null)
                {
                    availableParts.Add(pair.Value);
                }
            }
            // The No Mated Part entry goes to index 0, ahead of every part.
            availableParts.Insert(0, EmptyPart);

            return availableParts.ToArray();
        }

        public bool CanEditMatedPart()
        {
            return !IsWireConnectionType;
        }

        public object GetMatedPart()
        {
            if (IsWireConnectionType)
            {
                return WirePart;
            }

            return GetMatedPartImpl(toPart);
        }

        public IDrawingObjectMatedPinMap[] GetMatedPins()
        {
            return matedPinsCollection;
        }

        public string GetPart()
        {
            return PartDescriptionConverter.ConvertTo(fromPart);
        }

        public void SetMatedPart(object value)
        {
            if (value == null)
                return;

            ICommand command = null;
            Component component = null;

            var keyValuePair = (KeyValuePair)value;

            // Because && binds tighter than ||, this returns in two cases: the row has no part and
            // No Mated Part is chosen again, or Wires is chosen, whatever toPart is.
            if (toPart == null && keyValuePair.Key == EmptyId || keyValuePair.Key == WiresId)
                return;

            if (keyValuePair.Key == EmptyId)
            {
                // Unmating leaves component null, so toPart and the moved bookmark below both end
                // up pointing at null.
                command = PhysicalConnectionEditor.GetRemoveMatedPinsCommand(propertyCommandService, FromPins);
            }
            else
            {
                // The key is matched against the Ids of the currently available parts. An unknown
                // Id, or the part already mated, leaves command null and nothing changes.
                component = GetAvailablePartsForMapping().FirstOrDefault(component1 => component1.Id == keyValuePair.Key);

                if (component != null && component != toPart)
                {
                    command = PhysicalConnectionEditor.GetMatePinsCommand(propertyCommandService, FromPins, component.Pins, Rt_SystemDesign.PinMappingType.MapByPinOrder);
                }
            }

            if (command != null)
            {
                CommandContext.Execute(command);

                // This runs before toPart is reassigned because the bookmark is still keyed by the
                // old pair; moving it keeps the row in detail view after the change.
                if (bookmarkManager?.IsBookmarkExist(fromPart, toPart) ?? false)
                    bookmarkManager.UpdateBookmark(fromPart, toPart, fromPart, component);

                toPart = component;
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
        }

        private KeyValuePair? GetMatedPartImpl(Component component)
        {
            // A null component maps to the No Mated Part entry, which is how an unmated row shows
            // its current value.
            if(component == null)
                return EmptyPart;

            return new KeyValuePair
            {
                Key = component.Id,
                Value = PartDescriptionConverter.ConvertTo(component)
            };
        }

        public bool GetIsDetailView()
        {
            // Returns false when no BookmarkManager was supplied.
            return bookmarkManager?.IsBookmarkExist(fromPart, toPart) ?? false;
        }

        public void SetIsDetailView(bool value)
        {
            if (value)
                bookmarkManager?.AddBookmark(fromPart, toPart);
            else
                bookmarkManager?.RemoveBookmark(fromPart, toPart);
        }
    }
}
