using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal partial class PcbStackupImporter
    {
        /// <summary>
        /// One span per via placed on the board between two layers of the stack: a back drill for
        /// a back-drilled via, else a via span of the type the board's via manager gives it.
        /// </summary>
        public IEnumerable<ILayerSpanData> ImportUsedVias(ILayerStack layerStack)
        {
            PcbToLsmStackupMapping = new PcbToLsmStackupMapping();
            FillLayerMapping();

            var viaManager = (PcbBoard as RT_PCB.IPCB_BoardEx)?.GetState_ViaManager();
            var result = new List<ILayerSpanData>();
            foreach (var via in PcbBoard.GetPrimitives(new RT_PCB.TObjectSet(RT_PCB.TObjectId.eViaObject)).OfType<RT_PCB.IPCB_Via>())
            {
                var pcbStartLayer = via.GetState_StartLayer();
                var pcbStopLayer = via.GetState_StopLayer();
                PcbToLsmStackupMapping.LayerMap startMap, stopMap;
                if (!PcbToLsmStackupMapping.LayerMapping.TryGetValue(GetPcbLayerKey(pcbStartLayer), out startMap) ||
                    !PcbToLsmStackupMapping.LayerMapping.TryGetValue(GetPcbLayerKey(pcbStopLayer), out stopMap) ||
                    !layerStack.Layers.ContainsKey(startMap.LsmDefaultLayer.Id) || !layerStack.Layers.ContainsKey(stopMap.LsmDefaultLayer.Id))
                {
                    continue;
                }

                if (via.GetState_IsBackdrill())
                {
                    FillBackDrillData(pcbStopLayer.V7_LayerID(), startMap.LsmDefaultLayer, stopMap.LsmDefaultLayer, result);
                }
                else if (viaManager != null)
                {
                    FillViaSpanData(GetViaTypeForPcbViaType(viaManager.GetViaType(via)), startMap.LsmDefaultLayer, stopMap.LsmDefaultLayer, result);
                }
            }

            return result;
        }
    }
}
