/*
 * Works out how a net can be read and written, as a pair of Access flags, either directly (the
 * net's JTAG-writable, JTAG-readable and externally accessible properties) or through the logic
 * blocks it is connected to. NetAccess first redirects to the net's super net, then ORs in flags
 * from each complete logic block via NetAccessThroughLogic. That method breaks the block down with
 * DFT.Classify and, for each direction row or block-row combination, hands a DFTLogicHelper to
 * CalculateJtagAccessOfLogic, which picks the net's role in the block. Flags only accumulate, so
 * one configuration granting access is enough. BusAccess condenses several nets into one summary
 * value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    public static class AccessHelper
    {
        /// <summary>
        /// Returns the common access of all nets when they agree, Partial/Partial when at least one
        /// net has no access at all, and Mixed/Mixed otherwise.
        /// </summary>
        public static NetAccess BusAccess(IEnumerable<NCNetBase> nets)
        {
            // Null entries are dropped rather than counted as no access; the filtered sequence is
            // lazy and gets enumerated several times below.
            nets = nets.Where(n => n != null);

            // An empty or all-null bus yields Null/Null, which GetDescription shows as "No
            // Access".
            if (!nets.Any())
                return new NetAccess(Access.Null, Access.Null);

            // Caches each net's result so that the repeated enumerations below compute NetAccess
            // only once per net.
            var netAccessCollection = new NetAccessCollection();

            if (nets.Select(n => netAccessCollection[n]).AllEqual())
            {
                return netAccessCollection[nets.First()];
            }
            else if (nets.Any(n =>
            {
                NetAccess netAccess = netAccessCollection[n];
                // ReadAccess == 0 is Access.None. Example: nets with (JTAG, JTAG) and (None, None)
                // give Partial; nets with (JTAG, JTAG) and (External, None) differ but neither is
                // empty, so they give Mixed.
                return netAccess.ReadAccess == 0 && netAccessCollection[n].WriteAccess == Access.None;
            }))
            {
                return new NetAccess(Access.Partial, Access.Partial);
            }
            else
            {
                return new NetAccess(Access.Mixed, Access.Mixed);
            }
        }

        /// <summary>
        /// Per-call memo from net to its computed NetAccess; it lives only for one BusAccess call.
        /// </summary>
        private class NetAccessCollection
        {
            private Dictionary<NCNetBase, NetAccess> m_store = new Dictionary<NCNetBase, NetAccess>();

            public NetAccess this[NCNetBase net]
            {
                get
                {
                    // On a miss the value is computed once and stored, so later lookups of the
                    // same net reuse it.
                    if (m_store.ContainsKey(net))
                    {
                        return m_store[net];
                    }
                    else
                    {
                        NetAccess result = net.NetAccess();
                        m_store.Add(net, result);
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Extension giving a pin the access of the net it is attached to.
        /// </summary>
        public static NetAccess PinAccess(this NCPin pin)
        {
            var net = pin.Net;
            return net.NetAccess();
        }

        public static NetAccess NetAccess(this NCNetBase net)
        {
            // Every member of a super net reports the super net's access. The recursion stops at a
            // net that is its own SuperNet, and the code below relies on net being that super net.
            if (net.SuperNet != net)
            {
                return net.SuperNet.NetAccess();
            }

            Access writeAccess = Access.None;
            Access readAccess = Access.None;

            // Power and ground category nets return no access at once, skipping even the JTAG and
            // external read flags.
            if (net.Category == NetCategory.Power || net.Category == NetCategory.Ground)
            {
                return new NetAccess(Access.None, Access.None);
            }

            // A net on logic only gets write access through the logic analysis, which adds direct
            // write flags under its own conditions; blocks whose BlockComplete is false are
            // skipped.
            if (net.LogicBlockCount > 0)
            {
                foreach (var logicBlock in net.CompleteLogicBlocks)
                {
                    if (logicBlock.Key.BlockComplete)
                    {
                        NetAccessThroughLogic(net, logicBlock.Key, ref writeAccess, ref readAccess);
                    }
                }
            }
            else
            {
                // Without logic blocks, the net's own JTAG-writable and externally accessible
                // flags decide write access.
                AddDirectWriteAccess(net, ref writeAccess);
            }

            // Read flags from the net itself are added whatever the logic analysis found.
            if (net.IsReadableDirectlyFromJTAG)
            {
                readAccess |= Access.JTAG;
            }

            if (net.IsExternallyAccessible)
            {
                readAccess |= Access.External;
            }

            // IsPowerGround clears all write access gathered so far but leaves read access in
            // place.
            if (net.IsPowerGround)
            {
                writeAccess = Access.None;
            }

            return new NetAccess(readAccess, writeAccess);
        }

        /// <summary>
        /// ORs into writeAccess and readAccess the access that one logic block gives the net; it
        /// never removes flags.
        /// </summary>
        private static void NetAccessThroughLogic(NCNetBase net, NCLogicBlock block, ref Access writeAccess, ref Access readAccess)
        {
            // A block that fails validation adds nothing.
            if (!DFT.Classify.ValidateLogicBlock(block))
            {
                return;
            }

            // Done before any breakdown so that input-side write access still counts when the
            // analysis falls back or stops early below.
            SetWriteOnInputs(net, block, ref writeAccess);

            // Blocks without a simple breakdown method are analysed per block-row combination
            // instead.
            if (!DFT.Classify.IdentifySimpleBreakDownMethod(block))
            {
                NetAccessThroughLogicUsingFallBack(net, block, ref writeAccess, ref readAccess);
                return;
            }

            DFT.DFTLogicHelper initialHelper = new DFT.DFTLogicHelper();
            DFT.Classify.BreakDownControlNodes(block, initialHelper);
            // Checked right after the control nodes are broken down, because the next step may
            // return before any per-configuration evaluation.
            SetWriteOnDisabledBlocks(net, block, initialHelper, ref writeAccess);

            // With all enables off or an unpredictable direction, only write access from inputs or
            // enabled outputs remains.
            if (initialHelper.GetEnableCategory() == DFT.DFTLogicHelper.EnableControl.AllOff || initialHelper.DirectionUnpredictable)
            {
                return;
            }

            DFT.Classify.BreakDownInternalNodes(block, initialHelper);

            if (initialHelper.DirectionMatrix != null && initialHelper.DirectionMatrix.NumberOfRows() > 0)
            {
                for (int i = 0; i < initialHelper.DirectionMatrix.NumberOfRows(); i++)
                {
                    // Clearing before each row keeps one row's breakdown from leaking into the
                    // next; results from all rows are ORed together.
                    initialHelper.ClearPreviousBreakDown();
                    initialHelper.DirectionMatrix.SetCurrentRow(i);
                    CalculateJtagAccessOfLogic(net, block, initialHelper, ref writeAccess, ref readAccess);
                }
            }
            else
            {
                // Without direction rows the block is evaluated once in its current state.
                CalculateJtagAccessOfLogic(net, block, initialHelper, ref writeAccess, ref readAccess);
            }
        }

        /// <summary>
        /// Evaluates the block once for each row combination listed by
        /// CalculateBlockRowCombinations; an empty list adds no logic access.
        /// </summary>
        private static void NetAccessThroughLogicUsingFallBack(NCNetBase net, NCLogicBlock block, ref Access writeAccess, ref Access readAccess)
        {
            List<int> interestingNumbers = new List<int>();
            DFT.Classify.CalculateBlockRowCombinations(block, interestingNumbers, false);
            DFT.DFTLogicHelper helper = new DFT.DFTLogicHelper();
            // Marks the helper as already broken down before the enable and internal node
            // breakdowns that follow.
            helper.AlreadyBrokenDown = true;

            // Enable nodes are only broken down when the block has any.
            if (block.EnableControlNodes.Count > 0)
            {
                DFT.Classify.BreakDownEnableNodes(block, helper);
            }

            // With every enable off, no configuration can pass data, so nothing is evaluated.
            if (helper.GetEnableCategory() == DFT.DFTLogicHelper.EnableControl.AllOff)
            {
                return;
            }

            DFT.Classify.BreakDownInternalNodes(block, helper);
            // The side sets start empty so each combination's sides are filled in by
            // SetUpSidesBlockRowCombination.
            helper.SideANodes = new HashSet<ILogicBlockNode>();
            helper.SideBNodes = new HashSet<ILogicBlockNode>();

            foreach (int blockRowCombination in interestingNumbers)
            {
                DFT.Classify.SetUpSidesBlockRowCombination(block, helper, blockRowCombination);
                CalculateJtagAccessOfLogic(net, block, helper, ref writeAccess, ref readAccess);
            }
        }

        /// <summary>
        /// After breaking the block down, finds the net's role and applies one rule. Order: side A,
        /// side B, enable control, direction control. The first match wins, and a net with none of
        /// these roles gets nothing from this configuration.
        /// </summary>
        private static void CalculateJtagAccessOfLogic(NCNetBase net, NCLogicBlock block, DFT.DFTLogicHelper helper, ref Access writeAccess, ref Access readAccess)
        {
            MELMELIA.DFT.Classify.BreakDownLogicBlock(block, helper);

            foreach (var node in helper.SideANodes)
            {
                // Node nets are compared through their SuperNet because the net passed in is
                // always a super net.
                if (node.LogicBlockRelevantNet.SuperNet == net)
                {
                    CalculateJtagAccessOfLogicSideA(net, helper, ref writeAccess, ref readAccess);
                    return;
                }
            }
            foreach (var node in helper.SideBNodes)
            {
                if (node.LogicBlockRelevantNet.SuperNet == net)
                {
                    CalculateJtagAccessOfLogicSideB(block, helper, node, ref writeAccess, ref readAccess);
                    return;
                }
            }
            foreach (var enableControlNode in block.EnableControlNodes)
            {
                var enableNet = enableControlNode.Key.LogicBlockRelevantNet.SuperNet;

                if (net == enableNet)
                {
                    CalculateJtagAccessOfLogicEnable(net, helper, ref writeAccess, ref readAccess);
                    return;
                }
            }
            foreach (var directionControlNode in block.DirectionControlNodes)
            {
                var directionNet = directionControlNode.Key.LogicBlockRelevantNet.SuperNet;

                if (net == directionNet)
                {
                    CalculateJtagAccessOfLogicDirection(net, helper, ref writeAccess, ref readAccess);
                    return;
                }
            }
        }

        /// <summary>
        /// A side-A net keeps its own direct write and becomes readable through the logic when JTAG
        /// is on side B and the enables are not all on.
        /// </summary>
        private static void CalculateJtagAccessOfLogicSideA(NCNetBase net, DFT.DFTLogicHelper helper, ref Access writeAccess, ref Access readAccess)
        {
            AddDirectWriteAccess(net, ref writeAccess);

            if (helper.JtagInSideB && helper.GetEnableCategory() != DFT.DFTLogicHelper.EnableControl.AllOn)
            {
                readAccess |= Access.Logic;
            }
        }

        /// <summary>
        /// A side-B net gains direct write when its output can be overridden (high impedance or
        /// pull-up). It gains logic write when JTAG drives side A, and logic read when it is an
        /// internal node and JTAG is on side B; both need the enables not to be all on.
        /// </summary>
        private static void CalculateJtagAccessOfLogicSideB(NCLogicBlock block, DFT.DFTLogicHelper helper, ILogicBlockNode sideBNode, ref Access writeAccess, ref Access readAccess)
        {
            // Uses the node's own net, not its super net, for the direct write and InternalNodes
            // checks.
            NCNetBase net = sideBNode.LogicBlockRelevantNet;
            var outputState = MELMELIA.DFT.Classify.OutputStateForOutputNode(block, sideBNode);

            if (outputState == DFT.Classify.OutputState.HighImpedance || outputState == DFT.Classify.OutputState.PullUp)
            {
                AddDirectWriteAccess(net, ref writeAccess);
            }
            if (helper.GetEnableCategory() != DFT.DFTLogicHelper.EnableControl.AllOn)
            {
                if (helper.JtagOutSideA)
                {
                    writeAccess |= Access.Logic;
                }
                if (helper.InternalNodes != null && helper.InternalNodes.Contains(net) && helper.JtagInSideB)
                {
                    readAccess |= Access.Logic;
                }
            }
        }

        /// <summary>
        /// Enable control nets follow the same rule as side-A nets.
        /// </summary>
        private static void CalculateJtagAccessOfLogicEnable(NCNetBase net, DFT.DFTLogicHelper helper, ref Access writeAccess, ref Access readAccess)
        {
            AddDirectWriteAccess(net, ref writeAccess);

            if (helper.JtagInSideB && helper.GetEnableCategory() != DFT.DFTLogicHelper.EnableControl.AllOn)
            {
                readAccess |= Access.Logic;
            }
        }

        /// <summary>
        /// Direction control nets follow the same rule as side-A nets.
        /// </summary>
        private static void CalculateJtagAccessOfLogicDirection(NCNetBase net, DFT.DFTLogicHelper helper, ref Access writeAccess, ref Access readAccess)
        {
            AddDirectWriteAccess(net, ref writeAccess);

            if (helper.JtagInSideB && helper.GetEnableCategory() != DFT.DFTLogicHelper.EnableControl.AllOn)
            {
                readAccess |= Access.Logic;
            }
        }

        /// <summary>
        /// Grants direct write when the net drives an input of the block and no in-out node. For
        /// example, a JTAG-writable net on an input gets JTAG write, but the same net also on an
        /// in-out node gets nothing here.
        /// </summary>
        private static void SetWriteOnInputs(NCNetBase net, NCLogicBlock block, ref Access writeAccess)
        {
            if (net.IsWriteableDirectlyFromJTAG || net.IsExternallyAccessible)
            {
                if (block.InputNodes.Any(n => n.LogicBlockRelevantNet.SuperNet == net) && block.InOutNodes.All(n => n.LogicBlockRelevantNet.SuperNet != net))
                {
                    AddDirectWriteAccess(net, ref writeAccess);
                }
            }
        }

        /// <summary>
        /// With all or some enables on, a directly writable or external net on a block output keeps
        /// its direct write access.
        /// </summary>
        private static void SetWriteOnDisabledBlocks(NCNetBase net, NCLogicBlock block, DFT.DFTLogicHelper helper, ref Access writeAccess)
        {
            if (net.IsWriteableDirectlyFromJTAG || net.IsExternallyAccessible)
            {
                if (helper.GetEnableCategory() == DFT.DFTLogicHelper.EnableControl.AllOn || helper.GetEnableCategory() == DFT.DFTLogicHelper.EnableControl.SomeOn)
                {
                    if (block.OutputNodes.Any(n => n.LogicBlockRelevantNet.SuperNet == net))
                    {
                        AddDirectWriteAccess(net, ref writeAccess);
                    }
                }
            }
        }

        /// <summary>
        /// ORs in JTAG and/or External from the net's own properties; existing flags are never
        /// cleared.
        /// </summary>
        private static void AddDirectWriteAccess(NCNetBase net, ref Access writeAccess)
        {
            if (net.IsWriteableDirectlyFromJTAG)
            {
                writeAccess |= Access.JTAG;
            }

            if (net.IsExternallyAccessible)
            {
                writeAccess |= Access.External;
            }
        }
    }
}
