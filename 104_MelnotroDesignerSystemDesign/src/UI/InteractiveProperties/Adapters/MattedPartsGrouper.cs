/*
 * Builds the mated-part maps for a logical connection by grouping its physical pin connections by
 * the parts they join. Connections that reach a target part are grouped into from/to pairs. For
 * wires, those pairs are merged per source part. Connections without a target are grouped per
 * source part and folded into the matching paired groups. Each resulting group is wrapped in a
 * DrawingObjectMatedPartsAdapter that shares the same logical connection and adapter parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Compare;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class MattedPartsGrouper
    {
        /// <summary>
        /// Returns one map per group. Pins from connections without a target end up in the map of
        /// their source part when that part also has a paired group, and stand alone otherwise.
        /// </summary>
        public static IDrawingObjectMatedPartMap[] GroupParts(IEnumerable<PinPhysicalConnectionWrapper> physicalConnections,
            LogicalConnection logicalConnection, ItemsHostDrawingDocumentItem host, MatedPartsAdapterParams adapterParams)
        {
            var comparator = new AlphanumericComparator();

            var parts = physicalConnections.ToArray();
            // Grouping is by key equality of the FromPart/ToPart pair. For example, A→B pin1, A→B
            // pin2 and A→C pin4 give two groups: {A,B:[pin1,pin2]} and {A,C:[pin4]}.
            var groupedParts = parts
                .Where(part => part.ToPart != null)
                .GroupBy(part => new { part.FromPart, part.ToPart })
                .Select(group =>
                {
                    return new GroupedPart
                    {
                        FromPart = group.Key.FromPart,
                        ToPart = group.Key.ToPart,
                        MatedPinsCollection = group.Select(i => new DrawingObjectMatedPinsAdapter(i, logicalConnection, host)).ToArray()
                    };
                }).ToArray();

            // Whether the connection is a wire is read from the first connection only. An empty
            // input skips this step.
            if (parts.Length > 0 && parts[0].LogicalConnection.IsWire())
            {
                var mergedMaps = groupedParts
                    .GroupBy(part => new { part.FromPart }).Select(group =>
                    {
                        return new GroupedPart
                        {
                            FromPart = group.Key.FromPart,
                            ToPart = groupedParts.First(x => x.FromPart == group.Key.FromPart).ToPart,
                            MatedPinsCollection = group.SelectMany(i => i.MatedPinsCollection).ToArray()
                        };
                    }).ToArray();

                groupedParts = mergedMaps;
            }

            // These are grouped by source part alone, since there is no target to pair with.
            var nullableParts = parts
                .Where(part => part.ToPart == null)
                .GroupBy(part => new { part.FromPart })
                .Select(group =>
                {
                    return new GroupedPart
                    {
                        FromPart = group.Key.FromPart,
                        ToPart = null,
                        MatedPinsCollection = group.Select(i => new DrawingObjectMatedPinsAdapter(i, logicalConnection, host)).ToArray()
                    };
                })
                .ToArray();
            
            var hasToPart = groupedParts.Any();

            if (hasToPart)
            {
                // This is a left outer join on FromPart. Every paired group is kept, with the
                // targetless pins of its source appended and the list sorted alphanumerically by
                // FromPinName. A source with several paired groups gets those pins added to each
                // group. For example, {A,B:[pin1,pin2]} plus {A:[pin3]} gives A→B with pins 1, 2,
                // 3.
                var union = groupedParts.GroupJoin(nullableParts, map => map.FromPart, nullableMap => nullableMap.FromPart, (map, joined) => new { map, joined })
                        .SelectMany(a => a.joined.DefaultIfEmpty(), (a, j) =>
                        {
                            var mergedMap = new GroupedPart()
                            {
                                FromPart = a.map.FromPart,
                                ToPart = a.map.ToPart,
                                MatedPinsCollection =
                                    a.map.MatedPinsCollection.Concat(j?.MatedPinsCollection ?? CollectionHelper.Empty<DrawingObjectMatedPinsAdapter>())
                                        .OrderBy(i => i.FromPinName, comparator).ToArray()
                            };

                            return mergedMap;
                        }).Select(x => new DrawingObjectMatedPartsAdapter(x.FromPart, x.ToPart, x.MatedPinsCollection, logicalConnection, adapterParams)).ToArray();

                var mappedParts=groupedParts.Select(i=>i.FromPart).ToArray();

                // Targetless groups whose source had no paired group would be dropped by the join,
                // so they are added here as maps with no target part.
                var missing = nullableParts.Where(t => !mappedParts.Contains( t.FromPart)).Select(x => new DrawingObjectMatedPartsAdapter(x.FromPart, x.ToPart, x.MatedPinsCollection, logicalConnection, adapterParams)).ToArray();
                return union.Union(missing).OfType<IDrawingObjectMatedPartMap>().ToArray();
            }

            // Reached only when no connection has a target. These pins keep their input order and
            // are not sorted.
            return nullableParts.Select(x => new DrawingObjectMatedPartsAdapter(x.FromPart, null, x.MatedPinsCollection, logicalConnection, adapterParams)).OfType<IDrawingObjectMatedPartMap>().ToArray();
        }


        private class GroupedPart
        {
            public Component FromPart { get; set; }
            public Component ToPart { get; set; }
            public DrawingObjectMatedPinsAdapter[] MatedPinsCollection { get; set; }
        }
    }
}
