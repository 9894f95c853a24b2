using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;

// Access and NetAccess follow the older copies that 055 keeps in MELMELIA.AppsCommon.QueryProject,
// with the members this part uses besides (GroupedN, AC, ACGrouped).
namespace MELMELIA.TestCoverage.AccessLayer
{
    /// <summary>
    /// Bit flags. JTAG, Logic, External and the grouped/AC fallbacks can combine; Null, Partial and
    /// Mixed are bus summaries.
    /// </summary>
    [Flags]
    public enum Access
    {
        None = 0x0,
        /// <summary>The net query's name for None (no access known).</summary>
        Unknown = None,
        [EnumString("direct")]
        JTAG = 0x1,
        [EnumString("logic")]
        Logic = 0x2,
        [EnumString("NJTE")]
        External = 0x4,
        /// <summary>Only through the other pin of a grouped (differential) pin pair.</summary>
        [EnumString("grouped")]
        GroupedN = 0x8,
        /// <summary>Only through an AC (IEEE 1149.6) coupled output.</summary>
        [EnumString("AC")]
        AC = 0x10,
        [EnumString("Null")]
        Null = 0x20,
        [EnumString("Partial Access")]
        Partial = 0x40,
        [EnumString("Mixed")]
        Mixed = 0x80,
        /// <summary>Only through an AC coupled output of a grouped pin pair.</summary>
        [EnumString("AC grouped")]
        ACGrouped = 0x100,
    }

    /// <summary>Immutable pair of read and write flags, compared by value.</summary>
    public struct NetAccess : IEquatable<NetAccess>
    {
        public NetAccess(Access readAccess, Access writeAccess)
        {
            ReadAccess = readAccess;
            WriteAccess = writeAccess;
        }

        public Access ReadAccess { get; }

        public Access WriteAccess { get; }

        /// <summary>Example: read JTAG|External and write JTAG gives "Read (direct+NJTE)/Write".</summary>
        public string GetDescription()
        {
            if ((ReadAccess == Access.None && WriteAccess == Access.None) ||
                (ReadAccess == Access.Null && WriteAccess == Access.Null))
                return "No Access";
            if (ReadAccess == Access.Partial && WriteAccess == Access.Partial)
                return "Partial Access";
            if (ReadAccess == Access.Mixed && WriteAccess == Access.Mixed)
                return "Mixed";

            var builder = new StringBuilder();
            if (ReadAccess != Access.None)
                builder.Append("Read").Append(Describe(ReadAccess));
            if (ReadAccess != Access.None && WriteAccess != Access.None)
                builder.Append("/");
            if (WriteAccess != Access.None)
                builder.Append("Write").Append(Describe(WriteAccess));
            return builder.ToString();
        }

        private static string Describe(Access access)
        {
            // Direct JTAG access needs no elaboration.
            if (access == Access.JTAG)
                return "";
            return " (" + Enum.GetValues(typeof(Access)).Cast<Access>()
                .Where(a => a != Access.None && access.HasAccess(a))
                .Select(a => EnumStringAttribute.ToString(a))
                .StringJoin("+") + ")";
        }

        /// <summary>The read access alone, e.g. "direct+NJTE", or "No Access".</summary>
        public string GetNetLongReadDescription() => LongDescription(ReadAccess);

        /// <summary>The write access alone, e.g. "direct+NJTE", or "No Access".</summary>
        public string GetNetLongWriteDescription() => LongDescription(WriteAccess);

        private static string LongDescription(Access access)
        {
            if (access == Access.None || access == Access.Null)
                return "No Access";
            return Enum.GetValues(typeof(Access)).Cast<Access>()
                .Where(a => a != Access.None && access.HasAccess(a))
                .Select(a => EnumStringAttribute.ToString(a))
                .StringJoin("+");
        }

        public static NetAccess operator |(NetAccess a, NetAccess b) =>
            new NetAccess(a.ReadAccess | b.ReadAccess, a.WriteAccess | b.WriteAccess);

        public static bool operator ==(NetAccess a, NetAccess b) => a.Equals(b);

        public static bool operator !=(NetAccess a, NetAccess b) => !a.Equals(b);

        public bool Equals(NetAccess other) => ReadAccess == other.ReadAccess && WriteAccess == other.WriteAccess;

        public override bool Equals(object obj) => obj is NetAccess other && Equals(other);

        public override int GetHashCode() => (int)ReadAccess * 16777619 ^ (int)WriteAccess;

        public override string ToString() => GetDescription();
    }

    /// <summary>Cache of net access, worked out once per net by an <see cref="AccessHelper"/>.</summary>
    public class NetAccessCollection
    {
        private readonly AccessHelper m_helper;
        private readonly Dictionary<NCNetBase, NetAccess> m_store = new Dictionary<NCNetBase, NetAccess>();

        public NetAccessCollection(AccessHelper helper)
        {
            m_helper = helper ?? throw new ArgumentNullException(nameof(helper));
        }

        public NetAccess this[NCNetBase net]
        {
            get
            {
                if (!m_store.TryGetValue(net, out var access))
                {
                    access = m_helper.NetAccess(net);
                    m_store.Add(net, access);
                }
                return access;
            }
        }

        public void Clear() => m_store.Clear();

        /// <summary>Access of a whole bus, each net looked up through <paramref name="collection"/>.</summary>
        public NetAccess BusAccess(IEnumerable<NCNetBase> nets, NetAccessCollection collection) => m_helper.BusAccess(nets, collection);
    }

    /// <summary>
    /// Access to a net through a complete logic block: a net the block can drive is writeable when
    /// the block's inputs can all be written directly, and a net the block reads is readable when
    /// one of the block's outputs, following that net, can be read directly.
    /// </summary>
    public class LogicAccessHelper
    {
        /// <summary>
        /// Adds <see cref="Access.Logic"/> to <paramref name="writeAccess"/> when the block can drive
        /// <paramref name="net"/>; <paramref name="done"/> tells the caller no other block needs checking.
        /// </summary>
        public void AssessNetWriteAccessFromLogic(NCLogicBlock block, NCNetBase net, ref Access writeAccess, out bool done)
        {
            done = false;
            if (!block.BlockComplete)
                return;
            int netIndex = NodeIndexOf(block, net);
            if (netIndex < 0 || !block.ActiveOutputNodes.Any(n => block.GetNodeIndex(n) == netIndex))
                return;

            // Every node that is never an active output is an input the tester must set directly.
            var inputs = InputNodeIndices(block).Where(i => i != netIndex).ToList();
            if (inputs.All(i => IsDirectlyWriteable(block.Nodes[i].LogicBlockRelevantNet)))
            {
                writeAccess |= Access.Logic;
                done = true;
            }
        }

        /// <summary>Adds <see cref="Access.Logic"/> to <paramref name="readAccess"/> when the block passes <paramref name="net"/> on to a directly readable output.</summary>
        public void AddNetReadAccessFromLogic(NCLogicBlock block, NCNetBase net, ref Access readAccess)
        {
            if (!block.BlockComplete)
                return;
            int netIndex = NodeIndexOf(block, net);
            if (netIndex < 0 || !InputNodeIndices(block).Contains(netIndex))
                return;

            foreach (var output in block.ActiveOutputNodes)
            {
                int outIndex = block.GetNodeIndex(output);
                if (outIndex == netIndex || !IsDirectlyReadable(output.LogicBlockRelevantNet))
                    continue;
                if (OutputFollowsInput(block, netIndex, outIndex))
                {
                    readAccess |= Access.Logic;
                    return;
                }
            }
        }

        private static int NodeIndexOf(NCLogicBlock block, NCNetBase net)
        {
            var superNet = net.SuperNet;
            for (int i = 0; i < block.Nodes.Count; i++)
            {
                var nodeNet = block.Nodes[i]?.LogicBlockRelevantNet;
                if (nodeNet != null && (nodeNet == net || nodeNet.SuperNet == superNet))
                    return i;
            }
            return -1;
        }

        private static IEnumerable<int> InputNodeIndices(NCLogicBlock block)
        {
            var outputs = new HashSet<int>(block.ActiveOutputNodes.Select(block.GetNodeIndex));
            return Enumerable.Range(0, block.Nodes.Count).Where(i => block.Nodes[i] != null && !outputs.Contains(i));
        }

        /// <summary>True when two rows differing only at the input give different active values at the output.</summary>
        private static bool OutputFollowsInput(NCLogicBlock block, int input, int output)
        {
            int rows = block.NumTruthTableRows;
            for (int r1 = 0; r1 < rows; r1++)
            {
                for (int r2 = r1 + 1; r2 < rows; r2++)
                {
                    bool onlyInputDiffers = true;
                    for (int c = 0; c < block.Nodes.Count && onlyInputDiffers; c++)
                    {
                        if (c == input || c == output)
                            continue;
                        var v1 = block.GetTTValue(r1, c);
                        var v2 = block.GetTTValue(r2, c);
                        if (v1.IsInput() && v2.IsInput() && v1 != v2 && v1 != TTPinVal.X && v2 != TTPinVal.X)
                            onlyInputDiffers = false;
                    }
                    var i1 = block.GetTTValue(r1, input);
                    var i2 = block.GetTTValue(r2, input);
                    var o1 = block.GetTTValue(r1, output);
                    var o2 = block.GetTTValue(r2, output);
                    if (onlyInputDiffers && i1.IsActiveInput() && i2.IsActiveInput() && i1 != i2 &&
                        o1.IsActiveOutput() && o2.IsActiveOutput() && o1 != o2)
                        return true;
                }
            }
            return false;
        }

        private static bool IsDirectlyWriteable(NCNetBase net) =>
            net != null && (net.SuperNet.IsWriteableDirectlyFromJTAG || net.SuperNet.IsExternallyAccessible);

        private static bool IsDirectlyReadable(NCNetBase net) =>
            net != null && (net.SuperNet.IsReadableDirectlyFromJTAG || net.SuperNet.IsExternallyAccessible);
    }
}
