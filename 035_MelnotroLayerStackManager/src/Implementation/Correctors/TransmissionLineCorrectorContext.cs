/*
 * Working state for re-choosing one transmission line's references. It holds the original line,
 * the ordered lists of layers allowed as top and bottom references, and the current choice for
 * each side. Every assignment, whether by layer or by id, is resolved against the matching list.
 * After it, the layer, its id and its list index always agree, and any unlisted value clears all
 * three. The two CorrectXRefLayerToAvailable methods pick a listed layer from the line's original
 * electric-layer distance, and fall back to the list end nearest a default when that distance does
 * not fit.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Infrastructure.Extensions;

    using LayerStackManager.Implementation.DataModel;

    using StackupManagerApi;

    public class TransmissionLineCorrectorContext : StackupEntityCorrectorContext
    {
        /// <summary>
        /// These fields are written only by the id setters below, which keep each side's layer, id
        /// and index consistent.
        /// </summary>
        private ILayer topRefLayer;
        private ILayer botRefLayer;
        private Guid? topRefLayerId;
        private Guid? botRefLayerId;

        public TransmissionLineCorrectorContext(
            StackupDataModel stackupDataModel,
            IReadOnlyList<ILayer> availableTopRefLayers,
            IReadOnlyList<ILayer> availableBotRefLayers,
            TransmissionLineId transmissionLineId)
            : base(stackupDataModel)
        {
            OriginalTransmissionLine = Stackup.TransmissionLines.GetByKey(transmissionLineId);
            AvailableTopRefLayers = availableTopRefLayers;
            AvailableBotRefLayers = availableBotRefLayers;
            // Goes through the validating setters, so an original reference id that is not in the
            // available list becomes null here.
            TopRefLayerId = OriginalTransmissionLine.TopRefLayerId;
            BotRefLayerId = OriginalTransmissionLine.BottomRefLayerId;
        }

        public ITransmissionLine OriginalTransmissionLine { get; }

        public int? OriginalElectricLayersToTopRef => OriginalTransmissionLine.ElectricLayersToTopRef;

        public int? OriginalElectricLayersToBottomRef => OriginalTransmissionLine.ElectricLayersToBottomRef;

        public IReadOnlyList<ILayer> AvailableTopRefLayers { get; }

        public IReadOnlyList<ILayer> AvailableBotRefLayers { get; }

        /// <summary>
        /// Setting a layer stores only its id, which the id setter then resolves. A layer that is
        /// not in AvailableTopRefLayers clears the reference, and a listed one is replaced by the
        /// list's own instance.
        /// </summary>
        public ILayer TopRefLayer
        {
            get
            {
                return topRefLayer;
            }

            set
            {
                TopRefLayerId = value?.Id;
            }
        }

        public ILayer BotRefLayer
        {
            get
            {
                return botRefLayer;
            }

            set
            {
                BotRefLayerId = value?.Id;
            }
        }

        public Guid? TopRefLayerId
        {
            get
            {
                return topRefLayerId;
            }

            set
            {
                // A non-negative index means the id was found in the list. A null or unlisted id
                // leads to the else branch, which clears the layer, id and index together.
                var index = AvailableTopRefLayers.FirstIndexWhere(l => l.Id == value);

                if (index >= 0)
                {
                    topRefLayer = AvailableTopRefLayers[index];
                    // Stores the listed layer, its own id, and its position, so handlers can move
                    // the reference by index.
                    topRefLayerId = topRefLayer.Id;
                    TopRefLayerIndex = index;
                }
                else
                {
                    topRefLayer = null;
                    topRefLayerId = null;
                    TopRefLayerIndex = null;
                }
            }
        }

        public Guid? BotRefLayerId
        {
            get
            {
                return botRefLayerId;
            }

            set
            {
                // Same resolution as the top side, but against AvailableBotRefLayers.
                var index = AvailableBotRefLayers.FirstIndexWhere(l => l.Id == value);

                if (index >= 0)
                {
                    botRefLayer = AvailableBotRefLayers[index];
                    botRefLayerId = botRefLayer.Id;
                    BotRefLayerIndex = index;
                }
                else
                {
                    botRefLayer = null;
                    botRefLayerId = null;
                    BotRefLayerIndex = null;
                }
            }
        }

        /// <summary>
        /// Position of the chosen layer in AvailableTopRefLayers, or null when no top reference is
        /// set. It can only change through the id setter.
        /// </summary>
        public int? TopRefLayerIndex { get; private set; }

        public int? BotRefLayerIndex { get; private set; }

        /// <summary>
        /// Checks an id against the available list without changing the current choice.
        /// </summary>
        public bool IsValidTopRefLayer(Guid? layerId)
        {
            return AvailableTopRefLayers.Any(l => l.Id == layerId);
        }

        public bool IsValidBotRefLayer(Guid? layerId)
        {
            return AvailableBotRefLayers.Any(l => l.Id == layerId);
        }

        public void CorrectTopRefLayerToAvailable()
        {
            // A negative distance counts back from the end of the list. With five available layers
            // and a distance of -2, index 5 + (-2) = 3 is chosen. A null or non-negative distance,
            // or one larger than the list, falls back to the last layer, or to null if the list is
            // empty.
            if (OriginalElectricLayersToTopRef < 0 && -OriginalElectricLayersToTopRef <= AvailableTopRefLayers.Count)
            {
                TopRefLayer = AvailableTopRefLayers[AvailableTopRefLayers.Count + OriginalElectricLayersToTopRef.Value];
            }
            else
            {
                TopRefLayer = AvailableTopRefLayers.LastOrDefault();
            }
        }

        public void CorrectBotRefLayerToAvailable()
        {
            // A positive distance n picks the n-th layer from the start: a distance of 2 gives
            // index 1. A null, zero or negative distance, or one larger than the list, falls back
            // to the first layer, or to null if the list is empty.
            if (OriginalElectricLayersToBottomRef > 0 && OriginalElectricLayersToBottomRef <= AvailableBotRefLayers.Count)
            {
                BotRefLayer = AvailableBotRefLayers[OriginalElectricLayersToBottomRef.Value - 1];
            }
            else
            {
                BotRefLayer = AvailableBotRefLayers.FirstOrDefault();
            }
        }
    }
}
