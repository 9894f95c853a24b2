/*
 * Maps layer type ids onto a fixed table of mapping groups, each able to turn a running number
 * into a PCB.V7_Layer. Reset must run first so every group starts with a count of zero and a
 * current number of 1. CountLayer then adds to a group's count, and GetCurrentLayer looks up a
 * group by type and returns its layer. A Top or Bottom side always yields the group's first or
 * second layer. Any other side yields the group's current number, which is advanced only when the
 * caller asks.
 */
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.LayerSchema;
using System;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    class LayerGroupsCounter
    {
        /// <summary>
        /// A type id is looked up by scanning these groups in order. In the two-way groups, number
        /// 1 gives the top layer and any other number gives the bottom one. In the signal group, a
        /// number above 1 that equals the passed count gives BottomLayer. For example, with a count
        /// of 4, numbers 1 to 3 become SignalLayer(1) to SignalLayer(3) and 4 becomes BottomLayer.
        /// </summary>
        LayerMappingGroup[] layerGroups =
        {
                new LayerMappingGroup(new[] { BaseLayerSchemaTypes.OverlayLayerTypeId }, 2, (currentNumber, count) => currentNumber == 1 ? PCB.V7_Layer.TopOverlay() : PCB.V7_Layer.BottomOverlay(), isCurrentNumberIncrementedOnlyInLayerGroup:true),
                new LayerMappingGroup(new[] { BaseLayerSchemaTypes.PasteMaskTypeId }, 2, (currentNumber, count) => currentNumber == 1 ? PCB.V7_Layer.TopPaste() : PCB.V7_Layer.BottomPaste(),isCurrentNumberIncrementedOnlyInLayerGroup:true),
                new LayerMappingGroup(new[] { BaseLayerSchemaTypes.SolderMaskLayerTypeId, BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId }, 2, (currentNumber, count) => currentNumber == 1 ? PCB.V7_Layer.TopSolder() : PCB.V7_Layer.BottomSolder(),isCurrentNumberIncrementedOnlyInLayerGroup:true),
                new LayerMappingGroup(new[] { StandardLayerSchemaTypes.SignalLayerTypeId, PELayerSchemaTypes.PEConductiveLayerTypeId, PELayerSchemaTypes.PENonConductiveLayerTypeId }, 32, (currentNumber, count) => (currentNumber > 1 && currentNumber == count) ? PCB.V7_Layer.BottomLayer() : PCB.V7_Layer.SignalLayer((ulong)currentNumber), false),
                new LayerMappingGroup(new[] { StandardLayerSchemaTypes.PlaneLayerTypeId }, 16, (currentNumber, count) => PCB.V7_Layer.InternalPlaneLayer((ulong)currentNumber), false),
                new LayerMappingGroup(new[] { StandardLayerSchemaTypes.IsolationLayerTypeId, StandardLayerSchemaTypes.PrepregLayerTypeId, StandardLayerSchemaTypes.CoreLayerTypeId, PELayerSchemaTypes.PEIsolationLayerTypeId, PELayerSchemaTypes.PEPrepregLayerTypeId, PELayerSchemaTypes.PECoreLayerTypeId }, 65535, (currentNumber, count) => GetDielectricLayer(currentNumber),isCurrentNumberIncrementedOnlyInLayerGroup:true),
            };

        /// <summary>
        /// Builds a dielectric layer whose N is the running number cast to ushort, so numbers above
        /// 65535 wrap.
        /// </summary>
        private static PCB.V7_Layer GetDielectricLayer(int number)
        {
            return new PCB.V7_Layer
            {
                Flags = 513,
                N = (ushort)number
            };
        }

        public void Reset()
        {
            foreach (var layerGroup in layerGroups)
            {
                layerGroup.Count = 0;
                layerGroup.CurrentNumber = 1;
            }
        }

        /// <summary>
        /// Returns the first group whose type list contains the id, or null when no group lists the
        /// type.
        /// </summary>
        public LayerMappingGroup GetGroupByLayerType(Guid typeId)
        {
            foreach (var layerGroup in layerGroups)
            {
                if (layerGroup.LayerBelongsToGroup(typeId))
                {
                    return layerGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// Types that belong to no group are ignored, so they add to no count.
        /// </summary>
        public void CountLayer(Guid layerTypeId)
        {
            var mappingGroup = GetGroupByLayerType(layerTypeId);
            if (mappingGroup == null)
            {
                return;
            }

            mappingGroup.Count++;
        }

        /// <summary>
        /// Unknown types give NoLayer rather than null, so callers always receive a layer.
        /// </summary>
        public PCB.V7_Layer GetCurrentLayer(Guid typeId, Side? side, bool incrementCurrentNumber)
        {
            var mappingGroup = GetGroupByLayerType(typeId);
            if (mappingGroup == null)
            {
                return PCB.V7_Layer.NoLayer();
            }
            
            // A side-specific request passes fixed numbers 1 and 2 and never moves CurrentNumber,
            // so it does not disturb the numbering of unsided layers.
            if(side == Side.Top)
            {               
                return mappingGroup.GetV7Layer(1, mappingGroup.MaxCount);
            }

            if (side == Side.Bottom)
            {
                return mappingGroup.GetV7Layer(2, mappingGroup.MaxCount);
            }

            var layer = mappingGroup.GetV7Layer(mappingGroup.CurrentNumber, mappingGroup.MaxCount);

            // Passing false lets the caller read the next layer without using up its number.
            if (incrementCurrentNumber)
            {
                mappingGroup.CurrentNumber++;
            }
            
            return layer;
        }
    }
}
