/*
 * Matches each layer of an LSM stackup to a layer of a PCB stackup and records the chosen V7
 * layers per LSM layer id. Map first resets state and groups both input lists by a code from the
 * id generator. It then pins the first and last LSM signal layers to Top and Bottom and copies V7
 * ids from PCB layers that share a layer id. After that, each LSM group is mapped against the PCB
 * layers of the same group. An LSM layer reuses a PCB layer with equal V7 data if one exists;
 * failing that, it takes a free PCB layer, and otherwise it gets a newly generated V7 layer. The
 * result is published as MapResult in LSM input order.
 */
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.LayerSchema;
using PCB;
using RT_PCB;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Basic;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{   
    /// <summary>
    /// Holds keyed lookups, one from PCB stack id to stack pair and one from V7 layer key to layer
    /// pair.
    /// </summary>
    internal class PcbToLsmStackupMapping
    {
        public class LayerMap
        {
            public LayerMap(TV7_Layer pcbLayerId, LayerData lsmDefaultLayer, Guid? lsmLayerTypeId)
            {
                PcbLayerId = pcbLayerId;
                LsmDefaultLayer = lsmDefaultLayer;
                LsmLayerTypeId = lsmLayerTypeId;
            }

            public TV7_Layer PcbLayerId { get; }

            public LayerData LsmDefaultLayer { get; }

            public Guid? LsmLayerTypeId { get; }
        }

        public class LayerStackMap
        {
            public LayerStackMap(IPCB_LayerStack pcbLayerStack, LayerStackData lsmLayerStack)
            {
                PcbLayerStackId = pcbLayerStack.Id();
                PcbLayerStack = pcbLayerStack;
                LsmLayerStack = lsmLayerStack;
            }

            public string PcbLayerStackId { get; }

            public IPCB_LayerStack PcbLayerStack { get; }
            
            public LayerStackData LsmLayerStack { get; }
        }

        public HashedCollection<string, LayerStackMap> LayerStackMapping { get; } = new HashedCollection<string, LayerStackMap>(
            map => map.PcbLayerStackId);

        /// <summary>
        /// Equality depends on the other key: if it carries a guid, only the guids are compared;
        /// otherwise the layers are compared. The hash uses the layer ID alone.
        /// </summary>
        public class V7LayerKey
        {
            readonly TV7_Layer layer;
            readonly Guid? layerGuid;

            public V7LayerKey(TV7_Layer layer, Guid? layerGuid)
            {
                this.layer = layer;
                this.layerGuid = layerGuid;
            }

            public override int GetHashCode()
            {
                return layer.ID.GetHashCode();
            }

            public override bool Equals(Object obj)
            {
                var that = obj as V7LayerKey;
                if (that != null)
                {
                    if (that.layerGuid.HasValue)
                    {
                        return layerGuid.HasValue 
                            && layerGuid.Value == that.layerGuid.Value;
                    }

                    return that.layer.Equals(layer);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Each entry is keyed by its PCB layer together with its default LSM layer's Id.
        /// </summary>
        public HashedCollection<V7LayerKey, LayerMap> LayerMapping { get; } = new HashedCollection<V7LayerKey, LayerMap>(
            map => new V7LayerKey(map.PcbLayerId, map.LsmDefaultLayer.Id));
    }

    public class LayerMapper
    {
        /// <summary>
        /// Shared across a single Map call and reset at its start.
        /// </summary>
        readonly LayerMapperV7IdGenerator idGenerator = new LayerMapperV7IdGenerator();
        /// <summary>
        /// Keyed by LSM layer id, so each LSM layer is mapped at most once per Map call.
        /// </summary>
        readonly Dictionary<Guid, MapData> mapping = new Dictionary<Guid, MapData>();


        /// <summary>
        /// Stands in for PCB groups that have no layers. Because the exclusion step runs only when
        /// the PCB list is longer than the LSM list, this shared list is never modified.
        /// </summary>
        static readonly List<MapInfo> EmptyMapInfo = new List<MapInfo>();

        /// <summary>
        /// Writes GroupId into each passed MapInfo in place. It uses type and side when a type id
        /// is set, otherwise the V7 layer. It then groups the items, and each list keeps input
        /// order.
        /// </summary>
        Dictionary<int, IList<MapInfo>> GetGroupedMapDictionary(IEnumerable<MapInfo> mapInfos)
        {
            foreach (var map in mapInfos)
            {
                if (map.LayerTypeId != Guid.Empty)
                {
                    map.GroupId = idGenerator.GetLayerGroupCode(map.LayerTypeId, map.Side);
                }
                else
                {
                    map.GroupId = idGenerator.GetLayerGroupCode(map.V7Layer);
                }
            }

            var mapDictionary = mapInfos.GroupBy(m => m.GroupId).ToDictionary(pcbMap => pcbMap.Key, pcbMap => pcbMap.ToList() as IList<MapInfo>);

            return mapDictionary;
        }

        /// <summary>
        /// Returns the first PCB layer whose V7 Data equals the LSM layer's, or null when the LSM
        /// layer has no V7 layer.
        /// </summary>
        private MapInfo FindMatchedLayerByV7Id(IList<MapInfo> pcbLayers, MapInfo lsmLayer)
        {
            if (lsmLayer.V7Layer == null)
            {
                return null;
            }

            var bestMatchedPcbLayer = pcbLayers.FirstOrDefault(layer => 
            {
                var v7Layer = layer.V7Layer;
                if (v7Layer == null)
                    return false;
                return ((V7_Layer)v7Layer).Data.Equals(((V7_Layer)lsmLayer.V7Layer).Data); 

            });

            return bestMatchedPcbLayer;
        }
        
        /// <summary>
        /// Returns the first PCB layer that passes all filters and whose V7 id is claimed neither
        /// by an existing mapping nor by any LSM layer.
        /// </summary>
        private MapInfo FindMatchedFreePcbLayer(IList<MapInfo> pcbLayers, IList<MapInfo> lsmLayers, MapInfo lsmLayerMap)
        {
            foreach (var pcbLayer in pcbLayers)
            {
                // Top and bottom signal layers are never handed out here, because Map pins them
                // explicitly.
                if (pcbLayer.V7Layer.IsBottomLayer() || pcbLayer.V7Layer.IsTopLayer())
                {
                    continue;
                }
                
                // An overlay is never matched to the overlay of the opposite side.
                if(lsmLayerMap.LayerTypeId == BaseLayerSchemaTypes.OverlayLayerTypeId)
                {
                    if(lsmLayerMap.Side == Side.Bottom && pcbLayer.V7Layer.IsTopOverlay())
                    {
                        continue;
                    }

                    if (lsmLayerMap.Side == Side.Top && pcbLayer.V7Layer.IsBottomOverlay())
                    {
                        continue;
                    }
                }

                // A bikini coverlay accepts only PCB layers flagged as coverlay that sit on the
                // solder mask of its own side.
                if (lsmLayerMap.LayerTypeId == BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId)
                {
                    if (!pcbLayer.IsCoverlay)
                    {
                        continue;
                    }
                    if (lsmLayerMap.Side == Side.Bottom && pcbLayer.V7Layer.IsTopSolder())
                    {
                        continue;
                    }
                    if (lsmLayerMap.Side == Side.Top && pcbLayer.V7Layer.IsBottomSolder())
                    {
                        continue;
                    }
                }

                // Both checks are needed: mapping covers ids already assigned in this pass, and
                // lsmLayers covers ids that later LSM layers of the group will take by exact
                // match.
                bool layerIdNotInUse =
                    mapping.All(map => map.Value.NewPcbId != pcbLayer.V7LayerId)
                    && lsmLayers.All(lsmLayer => lsmLayer.V7LayerId != pcbLayer.V7LayerId);
                
                if (layerIdNotInUse)
                {
                    return pcbLayer;
                }
             }
            return null;
        }

        public IEnumerable<MapData> MapResult { get; private set; }

        /// <summary>
        /// Priority is an exact V7 match first, then a free PCB layer, then a newly generated
        /// layer.
        /// </summary>
        private void MapLsmLayerToPcbLayer(IList<MapInfo> pcbLayers, IList<MapInfo> lsmLayers, MapInfo lsmLayerMap)
        {
            if (mapping.ContainsKey(lsmLayerMap.LayerId))
            {
                return;
            }

            var bestMatchedPcbLayer = FindMatchedLayerByV7Id(pcbLayers, lsmLayerMap) ?? FindMatchedFreePcbLayer(pcbLayers, lsmLayers, lsmLayerMap);

            if (bestMatchedPcbLayer != null)
            {
                MapExistingPcbLayer(lsmLayerMap, bestMatchedPcbLayer, lsmLayerMap.V7Layer);
            }
            else
            {
                MapNewPcbLayer(pcbLayers, lsmLayerMap);
            }
        }

        /// <summary>
        /// OldPcbLayerId keeps the LSM layer's own V7 layer when it has one, and falls back to the
        /// matched PCB layer.
        /// </summary>
        private void MapExistingPcbLayer(MapInfo lsmLayerMap, MapInfo bestMatchedPcbLayer, V7_Layer old)
        {
            if (lsmLayerMap.V7Layer != null)
            {
                mapping.Add(lsmLayerMap.LayerId, new MapData
                {
                    NewPcbLayerId = bestMatchedPcbLayer.V7Layer,
                    OldPcbLayerId = lsmLayerMap.V7Layer,
                    LsmId = lsmLayerMap.LayerId,
                    PcbId = bestMatchedPcbLayer.LayerId
                });
            }
            else
            {
                mapping.Add(lsmLayerMap.LayerId, new MapData
                {
                    NewPcbLayerId = bestMatchedPcbLayer.V7Layer,
                    OldPcbLayerId = bestMatchedPcbLayer.V7Layer,
                    LsmId = lsmLayerMap.LayerId,
                    PcbId = bestMatchedPcbLayer.LayerId
                });
            }
        }

        /// <summary>
        /// The new id avoids every V7 layer already assigned in this pass and every PCB layer of
        /// the group. Such entries leave PcbId at its default and OldPcbLayerId null.
        /// </summary>
        private void MapNewPcbLayer(IList<MapInfo> pcbLayers, MapInfo lsmLayerMap)
        {
            var allLayers = mapping.Values.Select(c => c.NewPcbLayerId.Data).Union(pcbLayers.Select(c => c.V7Layer.Data));
            TV7_Layer newPcbLayer = idGenerator.GetFirstAvailableLayerFromMapping(lsmLayerMap.LayerTypeId, lsmLayerMap.Side, allLayers);
            mapping.Add(lsmLayerMap.LayerId, new MapData
            {
                LsmId = lsmLayerMap.LayerId,
                NewPcbLayerId = new V7_Layer(newPcbLayer)
            });
        }

        private void FillMappingInSameGroup(IList<MapInfo> pcbLayers, IList<MapInfo> lsmLayers, StackupType stackupType)
        {
            // When the PCB list is longer, it is trimmed first, so that only as many PCB layers as
            // LSM layers remain candidates.
            if (lsmLayers.Count < pcbLayers.Count)
            {
                ExcludePcbLayersFromMapping(pcbLayers, lsmLayers);
            }

            foreach (var lsmLayerMap in lsmLayers)
            {
                MapLsmLayerToPcbLayer(pcbLayers, lsmLayers, lsmLayerMap);
            }
        }

        private void ExcludePcbLayersFromMapping(IList<MapInfo> pcbLayers, IList<MapInfo> lsmLayers)
        {
            // Keeps the lsmLayers.Count highest-scoring PCB layers and removes the rest from the
            // passed list itself. For example, with 2 LSM layers and PCB scores 10, 110 and 0, the
            // layer scoring 0 is removed. OrderByDescending is stable, so ties keep input order.
            var extraPcbLayers = pcbLayers.OrderByDescending(c => GetLayerExcludeOrder(lsmLayers, c)).Skip(lsmLayers.Count);
            var pcbLayersForRemove = extraPcbLayers.ToList();
            foreach (var pcbLayerForRemove in pcbLayersForRemove)
            {
                pcbLayers.Remove(pcbLayerForRemove);
            }
        }

        /// <summary>
        /// The score is 10 for primitives plus 100 for a shared layer id. An exact V7 data match
        /// overrides this with int.MaxValue, so exactly matched layers are kept ahead of all
        /// others.
        /// </summary>
        private int GetLayerExcludeOrder(IList<MapInfo> lsmLayers, MapInfo pcbLayer)
        {
            var result = 0;
            if (pcbLayer.HasPrimitives)
            {
                result += 10;
            }

            if (lsmLayers.Any(c => c.LayerId == pcbLayer.LayerId))
            {
                result += 100;
            }

            if(lsmLayers.Any(c => c.V7Layer != null && ((V7_Layer)c.V7Layer).Data.Equals(((V7_Layer)pcbLayer.V7Layer).Data)))
            {
                result = int.MaxValue;
            }
            return result;
        }

        public void Map(IEnumerable<MapInfo> pcbLayers, IEnumerable<MapInfo> lsmLayers, StackupType stackupType)
        {
            mapping.Clear();
            idGenerator.Reset();
            var orderedPcbLayers = pcbLayers.ToArray();
            var orderedLsmLayers = lsmLayers.ToArray();
            var layersMapInfo = GetGroupedMapDictionary(orderedPcbLayers);
            var groupedLsmMapInfo = GetGroupedMapDictionary(orderedLsmLayers);

            // Group code 1 is the signal group. GroupId is only valid here because both inputs
            // were grouped just above.
            var matchedSignalLayers = orderedLsmLayers.Where(map => map.GroupId == 1).ToArray();
            if (matchedSignalLayers.Length >= 2 && stackupType == StackupType.Normal)
            {
                matchedSignalLayers.First().V7Layer = V7_Layer.TopLayer();
                matchedSignalLayers.Last().V7Layer = V7_Layer.BottomLayer();
            }
            // With a single signal layer, First and Last are the same item, and because First is
            // assigned second, the layer ends up as TopLayer.
            if(matchedSignalLayers.Length >= 1 && stackupType == StackupType.Reverse)
            {
                matchedSignalLayers.Last().V7Layer = V7_Layer.BottomLayer();
                matchedSignalLayers.First().V7Layer = V7_Layer.TopLayer();
            }

            // Runs after pinning, so a PCB V7 id is copied onto the LSM layer with the same
            // LayerId only when that LSM layer has none and no LSM layer already holds that id.
            // This keeps V7 ids unique on the LSM side.
            foreach (var pcbMap in orderedPcbLayers)
            {
                var lsmInfoItem = orderedLsmLayers.FirstOrDefault(x => x.LayerId == pcbMap.LayerId);
                if (lsmInfoItem != null && lsmInfoItem.V7Layer == null && 
                    orderedLsmLayers.All(p=>p.V7Layer?.ID != pcbMap.V7Layer?.ID))
                {
                    lsmInfoItem.V7Layer = pcbMap.V7Layer;
                }
            }

            // Only groups present on the LSM side are visited, so PCB-only groups produce no
            // mapping.
            foreach (int groupCode in groupedLsmMapInfo.Keys)
            {
                if (layersMapInfo.ContainsKey(groupCode))
                {
                    FillMappingInSameGroup(layersMapInfo[groupCode], groupedLsmMapInfo[groupCode], stackupType);
                }
                else
                {
                    FillMappingInSameGroup(EmptyMapInfo, groupedLsmMapInfo[groupCode], stackupType);
                }
            }

            // In a reverse stackup, PCB layers with primitives that also appear as LSM layer ids
            // get their original V7 layer back as the old id.
            if (stackupType == StackupType.Reverse)
            {
                KeepPrimitivesOnOriginalLayers(orderedPcbLayers, mapping);
            }

            // Every LSM layer receives an entry in the loop above, so this lookup succeeds for
            // each of them. This must be set before WriteTestCaseData, which reads MapResult.
            MapResult = orderedLsmLayers.Select(layer => mapping[layer.LayerId]).ToArray();

            const string debugInfoCaption = "MapLayers()";

            DebugInfo(orderedPcbLayers, debugInfoCaption + ".PCB.INPUT");

            DebugInfo(orderedLsmLayers, debugInfoCaption + ".LSM.INPUT");

            WriteTestCaseData(orderedPcbLayers, orderedLsmLayers, stackupType);

            DebugInfo(MapResult, debugInfoCaption + ".LSM.OUTPUT");
        }

        private void KeepPrimitivesOnOriginalLayers(IEnumerable<MapInfo> pcbLayers, Dictionary<Guid, MapData> mapDatas)
        {
            var originalPcbLayersWithPrimitives = pcbLayers.Where(layer => layer.HasPrimitives);
            foreach (var originalPcbLayerWithPrimitives in originalPcbLayersWithPrimitives)
            {
                if (mapDatas.ContainsKey(originalPcbLayerWithPrimitives.LayerId))
                {
                    mapDatas[originalPcbLayerWithPrimitives.LayerId].OldPcbLayerId = originalPcbLayerWithPrimitives.V7Layer;
                }
            }
        }

        /// <summary>
        /// Gives "-" for null and "Dielectric" for dielectric layers, otherwise the layer's own
        /// text.
        /// </summary>
        private string GetV7_LayerName(V7_Layer v7_Layer)
        {
            if (v7_Layer == null)
            {
                return "-";
            }
            if (v7_Layer.IsDielectricLayer())
            {
                return "Dielectric";
            }

            return v7_Layer.ToString();
        }

        /// <summary>
        /// Compiled in only under DEBUG_STACKUP. It writes the inputs and result as JSON to a file
        /// named by the current tick count, and any error is swallowed so that debugging never
        /// breaks mapping.
        /// </summary>
        [Conditional("DEBUG_STACKUP")]
        private void WriteTestCaseData(MapInfo[] inputPcbLayers, MapInfo[] inputLsmLayers, StackupType stackupType)
        {
            try
            {
                string fileName = $"testcase_{DateTime.Now.Ticks}.json";

                string path = Path.Combine("C:\\Temp\\LsmDebugDump\\", "LayerMapper");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                using (var stream = new FileStream(Path.Combine(path, fileName), FileMode.Create))
                {
                    var serializer = new DataContractJsonSerializer(typeof(TestCaseData));
                    var testCaseData = new TestCaseData();
                    testCaseData.StackupType = stackupType.ToString();
                    testCaseData.LsmLayers = inputLsmLayers;
                    testCaseData.PcbLayers = inputPcbLayers;
                    testCaseData.ExpectedResult = MapResult.ToArray();
                    serializer.WriteObject(stream, testCaseData);
                }
            }
            catch(Exception)
            {

            }
        }

        [Conditional("DEBUG_STACKUP")]
        private void DebugInfo(IEnumerable<MapInfo> infos, string description)
        {
            foreach (var info in infos)
            {
            }
        }

        [Conditional("DEBUG_STACKUP")]
        private void DebugInfo(IEnumerable<MapData> mapDatas, string description)
        {
            foreach (var mapData in mapDatas)
            {
            }
        }
    }

    /// <summary>
    /// The JSON shape of one recorded mapping case, written by WriteTestCaseData.
    /// </summary>
    public class TestCaseData
    {
        public string StackupType { get; set; }
        public MapInfo[] PcbLayers { get; set; }
        public MapInfo[] LsmLayers { get; set; }
        public MapData[] ExpectedResult { get; set; }
    }

}
