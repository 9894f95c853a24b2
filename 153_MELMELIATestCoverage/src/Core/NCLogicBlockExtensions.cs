using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage.Extensions
{
    internal static class NCLogicBlockExtensions
    {
        /// <summary>
        /// Puts each net's collected cover providers onto the pins of that net and, when a cover
        /// group is given, adds the providers to the group.
        /// </summary>
        public static void ApplyNetCoverToPins(this NCLogicBlock block, MultiValueDictionary<NCNetBase, ITestCoverProvider> netCovers,
            ITestCoverGroup coverGroup = null)
        {
            foreach (var net in netCovers.Select(g => g.Key).ToList())
            {
                var pins = net.GetConnectedPins().ToList();
                foreach (var provider in netCovers[net])
                {
                    foreach (var pin in pins)
                    {
                        pin.AddTestCoverage(provider);
                        provider.AddPin(pin);
                    }
                    coverGroup?.AddCoverProvider(provider);
                }
            }
        }

        /// <summary>
        /// When this block's coverage is to be recalculated, flags every complete block linked to
        /// it through shared nets (directly or through other linked blocks) for recalculation too,
        /// since coverage passes between linked blocks.
        /// </summary>
        public static void NotifyOtherConnectedBlocksToRecalculate(this NCLogicBlock block)
        {
            if (!block.TestCoverageRecalculationNeeded)
                return;
            var seen = new HashSet<NCLogicBlock> { block };
            var pending = new Queue<NCLogicBlock>();
            pending.Enqueue(block);
            while (pending.Count > 0)
            {
                var current = pending.Dequeue();
                foreach (var node in current.Nodes.Where(n => n?.LogicBlockRelevantNet != null))
                {
                    foreach (var linked in node.LogicBlockRelevantNet.SuperNet.CompleteLogicBlocks.Select(kv => kv.Key))
                    {
                        if (seen.Add(linked))
                        {
                            linked.TestCoverageRecalculationNeeded = true;
                            pending.Enqueue(linked);
                        }
                    }
                }
            }
        }

        /// <summary>True when a net of the block reaches a JTAG pin that can be read or written.</summary>
        public static bool HasJtagPins(this NCLogicBlock block) =>
            block.Nodes.Any(n => n?.LogicBlockRelevantNet != null &&
                                 n.LogicBlockRelevantNet.SuperNet.AllConnectedPins.Any(p => p.IsReadOrWriteCapableJtagPin()));

        /// <summary>
        /// Pairs of truth-table rows in which the node at <paramref name="nodeIndex"/> is an active
        /// input, high in one row and low in the other, and every other input is the same.
        /// </summary>
        public static IEnumerable<(int, int)> GetRowPairsWithSingleChangedInput(this NCLogicBlock block, int nodeIndex)
        {
            int rows = block.NumTruthTableRows;
            int columns = block.Nodes.Count;
            for (int r1 = 0; r1 < rows; r1++)
            {
                var v1 = block.GetTTValue(r1, nodeIndex);
                if (!v1.IsActiveInput())
                    continue;
                for (int r2 = r1 + 1; r2 < rows; r2++)
                {
                    var v2 = block.GetTTValue(r2, nodeIndex);
                    if (!v2.IsActiveInput() || v1 == v2)
                        continue;
                    bool othersEqual = true;
                    for (int c = 0; c < columns && othersEqual; c++)
                    {
                        if (c == nodeIndex)
                            continue;
                        var a = block.GetTTValue(r1, c);
                        var b = block.GetTTValue(r2, c);
                        if ((a.IsInput() || b.IsInput()) && a != b)
                            othersEqual = false;
                    }
                    if (othersEqual)
                        yield return (r1, r2);
                }
            }
        }
    }
}
