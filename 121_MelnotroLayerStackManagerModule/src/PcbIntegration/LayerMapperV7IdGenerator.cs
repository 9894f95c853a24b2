/*
 * Assigns V7 layer identifiers to stackup layers by layer type and optional side, and classifies
 * V7 layers into numeric group codes. The running position within each group lives in one
 * LayerGroupsCounter per instance. GenerateNewV7Id and GetFirstAvailableLayerFromMapping call it
 * with the flag true and GetLayerGroupCode with false. All calls on one instance therefore share
 * that state until Reset. LayerMappingGroup describes one group: the layer type ids it covers, its
 * position and limit, and the delegate that builds a V7 layer from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
// using PCB = Melnotro.PCB.Basic; (host interop namespace of this name is the global one)

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public class LayerMapperV7IdGenerator
    {
        private LayerGroupsCounter groupsCounter;
        
        public LayerMapperV7IdGenerator()
        {
            groupsCounter = new LayerGroupsCounter();
            groupsCounter.Reset();
        }

        public void Reset()
        {
            groupsCounter.Reset();
        }

        /// <summary>
        /// Tests run in this order and the first match wins: signal 1, internal plane 2, mechanical
        /// 3, solder mask 5, overlay 6, paste mask 7, dielectric 4. A layer matching none of them
        /// gets 0.
        /// </summary>
        public byte GetLayerGroupCode(PCB.V7_Layer v7_Layer)
        {
            if (v7_Layer.InSignalLayers())
            {
                return 1;
            }
            if (v7_Layer.InInternalPlanes())
            {
                return 2;
            }
            if (v7_Layer.InMechanicalLayers())
            {
                return 3;
            }
            if (v7_Layer.IsSolderMaskLayer())
            {
                return 5;
            }
            if (v7_Layer.IsOverlayLayer())
            {
                return 6;
            }
            if (v7_Layer.IsPasteMaskLayer())
            {
                return 7;
            }
            if (v7_Layer.InDielectricLayers())
            {
                return 4;
            }
            return 0;
        }
        internal byte GetLayerGroupCode(Guid layerTypeId, Side? side)
        {
            PCB.V7_Layer v7_Layer = this.groupsCounter.GetCurrentLayer(layerTypeId, side, false);
            return this.GetLayerGroupCode(v7_Layer);
        }

        public PCB.V7_Layer GenerateNewV7Id(Guid layerTypeId, Side? side)
        {
            return this.groupsCounter.GetCurrentLayer(layerTypeId, side, true);
        }

        /// <summary>
        /// Returns the data of NoLayer when no group covers the type. Otherwise it draws layers
        /// from the counter until one is accepted. With a side given, the first drawn layer is
        /// taken without checking. Without a side, layers equal to an entry of usedLayers are
        /// skipped, so if the first two are in use the third is returned. Drawing stops once the
        /// group's CurrentNumber passes MaxCount or NoLayer comes back, and the last drawn layer's
        /// data is returned.
        /// </summary>
        public Basic.TV7_Layer GetFirstAvailableLayerFromMapping(Guid layerTypeId, Side? side, IEnumerable<Basic.TV7_Layer> usedLayers)
        {
            PCB.V7_Layer v7_Layer = PCB.V7_Layer.NoLayer();
            var layerGroup = groupsCounter.GetGroupByLayerType(layerTypeId);
            if (layerGroup == null)
            {
                return v7_Layer.Data;
            }

            do
            {
                v7_Layer = this.groupsCounter.GetCurrentLayer(layerTypeId, side, true);
                if (layerGroup.CurrentNumber > layerGroup.MaxCount)
                    break;

                if (side != null || !usedLayers.Any(usedLayer => usedLayer.Equals(v7_Layer.Data)))
                {
                    return v7_Layer.Data;
                }
            }
            while (!v7_Layer.Equals(PCB.V7_Layer.NoLayer()));
            return v7_Layer.Data;
        }
    }

    class LayerMappingGroup
    {
        public Guid[] LayerTypeIds { get; }
        public int CurrentNumber { get; set; }
        public int Count { get; set; }
        public int MaxCount { get; }
        public GetV7LayerFunc GetV7Layer { get; }
        public bool CountOnlyEnabledLayersOnStack { get; }

        public LayerMappingGroup(Guid[] layerTypeIds, int maxCount, GetV7LayerFunc getV7Layer, bool isCurrentNumberIncrementedOnlyInLayerGroup)
        {
            this.LayerTypeIds = layerTypeIds;
            this.MaxCount = maxCount;
            this.GetV7Layer = getV7Layer;
            CountOnlyEnabledLayersOnStack = isCurrentNumberIncrementedOnlyInLayerGroup;
        }

        public bool LayerBelongsToGroup(Guid layerTypeId)
        {
            return this.LayerTypeIds.Any(t => t == layerTypeId);
        }

        public delegate PCB.V7_Layer GetV7LayerFunc(int currentNumber, int count);
    }
}
