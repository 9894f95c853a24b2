/*
 * Groups board geometry items in a three-level map keyed by region UID, layer UID and net ID, so
 * each combination owns exactly one item. GetGeometryItem is the get-or-create entry point that
 * fills the map, while GetAsList and GetTotalItemsCount flatten and count it. The whole map is a
 * single protobuf-net member, so it is serialized as one nested dictionary.
 */
using System.Collections.Generic;
using ProtoBuf;
using CSharpPlugin.PCBLoad.Board.Items;

namespace CSharpPlugin.PCBLoad.Board.Utils
{
    [ProtoContract]
    public class Geometry2DAccumulator
    {
        [ProtoMember(1)]
        public Dictionary<int, Dictionary<int, Dictionary<int,BoardGeometryItem>>> GeometryLib { get; set; }

        public Geometry2DAccumulator()
        {
            GeometryLib = new Dictionary<int, Dictionary<int, Dictionary<int,BoardGeometryItem>>>();
        }

        /// <summary>
        /// Presizes the list with the total count so the flattening loop never regrows it; item
        /// order follows dictionary enumeration, not key order.
        /// </summary>
        public List<BoardGeometryItem> GetAsList()
        {
            List<BoardGeometryItem> result = new List<BoardGeometryItem>(GetTotalItemsCount());

            foreach (var byRegion in GeometryLib.Values)
            {
                foreach (var byLayer in byRegion.Values)
                {
                    foreach (var byNet in byLayer.Values)
                    {
                        result.Add(byNet);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts only innermost entries: a region holding layers 5 and 6 with one net each gives
        /// 2, and empty levels add nothing.
        /// </summary>
        public int GetTotalItemsCount()
        {
            int result = 0;
            foreach (var byRegion in GeometryLib.Values)
            {
                foreach (var byLayer in byRegion.Values)
                {
                    foreach (var byNet in byLayer.Values)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates any missing region or layer level, and a new item stamped with all three keys,
        /// so a second call with the same keys returns the same instance.
        /// </summary>
        public BoardGeometryItem GetGeometryItem(int internalRegionUID, int internalLayerUID, int netId)
        {
            Dictionary<int, Dictionary<int, BoardGeometryItem>> byLayer;
            if(!GeometryLib.TryGetValue(internalRegionUID, out byLayer))
            {
                byLayer = new Dictionary<int, Dictionary<int, BoardGeometryItem>>();
                GeometryLib.Add(internalRegionUID, byLayer);
            }

            Dictionary<int, BoardGeometryItem> byNet;
            if (!byLayer.TryGetValue(internalLayerUID, out byNet))
            {
                byNet = new Dictionary<int, BoardGeometryItem>();
                byLayer.Add(internalLayerUID, byNet);
            }

            BoardGeometryItem item;
            if (!byNet.TryGetValue(netId, out item))
            {
                item = new BoardGeometryItem();
                item.RegionID = internalRegionUID;
                item.InternalLayerUID = internalLayerUID;
                item.InternalNetUID = netId;
                
                byNet.Add(netId, item);
            }

            return item;
        }

        public void RemoveDeprecated()
        {
        }
    }
}
