/*
 * Shows a coupled net in the explorer and its properties panel. GetProperties returns summary
 * rows: coupling count, category, pin count, disable value, access combined over all member nets,
 * 1149.6 information and reference terminations. It ends with a pin table that covers every member
 * net. GetExploreElements builds a node for each member net through the net factory and groups
 * their rows under one table. Both are iterators, so nothing is queried until the caller
 * enumerates them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    internal class ExplorerCoupledNet : ExplorerNetBase
    {
        public delegate ExplorerCoupledNet Factory(NetDescriptor net);

        /// <summary>
        /// Creates the member net nodes that GetExploreElements nests under the coupled node.
        /// </summary>
        private readonly IExplorerNetFactory m_netFactory;

        public ExplorerCoupledNet(NetDescriptor net, IQueryNetController queryNet, IQueryPinController queryPin, INetClassesController netClasses, IExplorerPinFactory explorerPinFactory, IExplorerNetFactory netFactory) :
            base(net, queryNet, queryPin, netClasses, explorerPinFactory)
        {
            m_netFactory = netFactory;
        }

        public override string PropertiesDisplayName => "Coupled Nets";

        public override IEnumerable<TreeListComboRow> GetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            NCNet ncNet = m_netClasses.GetNCNet(Descriptor);
            // When the net or its coupled net cannot be resolved, the sequence is empty rather
            // than showing an error row.
            if (ncNet == null)
            {
                yield break;
            }

            NCCoupledNet coupledNet = ncNet.CoupledNet;

            if (coupledNet == null)
            {
                yield break;
            }

            int couplingCount = coupledNet.Connectors.Count;

            yield return new TreeListComboRow("Number of Couplings", couplingCount.ToString());

            string type = m_queryNet.GetCategoryDescription(Descriptor);

            yield return new TreeListComboRow("Net Type/Access", type);

            int pinCount = coupledNet.ConnectedPinCount;

            yield return new TreeListComboRow("Number of Pins", pinCount.ToString());

            // When a min/max form of the constant value exists, it replaces the plain description.
            // The row appears only if a plain description exists.
            string disable = m_queryNet.GetConstantValueDescription(Descriptor, out string disableMinMax);

            if (!string.IsNullOrEmpty(disable))
            {
                if (!string.IsNullOrEmpty(disableMinMax))
                {
                    disable = disableMinMax;
                }

                yield return new TreeListComboRow("Disable Value", disable);
            }

            var memberNets = m_queryNet.CoupledMemberNets(Descriptor);

            // Starts from no access and combines each member net's access with |, so the rows
            // describe every access any member net provides.
            var allNetsAccess = new NetAccess(Access.None, Access.None);

            foreach (var n in memberNets)
            {
                allNetsAccess |= services.PinAccess[m_netClasses.GetNCNet(n)];
            }

            yield return new TreeListComboRow("Read Access", allNetsAccess.GetNetLongReadDescription());
            yield return new TreeListComboRow("Write Access", allNetsAccess.GetNetLongWriteDescription());

            string dot6 = m_queryNet.GetDot6Info(Descriptor);

            if (!string.IsNullOrEmpty(dot6))
            {
                yield return new TreeListComboRow("1149.6 JTAG Access", dot6);
            }

            foreach (var net in m_queryNet.TerminatedReferenceNets(Descriptor))
            {
                yield return new TreeListComboRow("Terminated to Reference Voltage", net);
            }

            var pinList = new TreeListComboTable("Pin List", "Pin List")
            {
                ExpandedTableColumnNames = new[] {"Pin Number", "Net", "Disable Value", "Busses"},
            };

            // Sorts the pin-number column with PinComparer instead of plain string order.
            pinList.ColumnSorters[0] = PinComparer.Instance;

            // Flattens every pin of every member net into one list. PinOnOtherNetProperties
            // supplies rows that match the four columns, including the Net column.
            var allPins = m_queryNet.CoupledMemberNets(Descriptor).SelectMany(memberNet => m_queryNet.AllConnectedPins(memberNet), (memberNet, pin) => m_explorerPinFactory.Create(pin));

            foreach (var pin in allPins)
            {
                pinList.AddTableRow(pin.PinOnOtherNetProperties(pinChain, services));
            }

            yield return pinList;
        }

        /// <summary>
        /// Null gives the properties view no default expand or sort state.
        /// </summary>
        public override ExpandAndSortDataCollection GetPropertiesDefaultState() => null;

        [SuppressMessage("ReSharper", "UnusedParameter.Global", Justification = "Only used for ilbs")]
        public override IList<TreeListComboRow> GetLogicBlockElements(IEnumerable<PinDescriptor> pinChain, out int blockCount)
        {
            // Coupled nets report no logic block elements, so the count is always zero and the
            // list is always empty.
            blockCount = 0;
            return new List<TreeListComboRow>();
        }

        public override IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst)
        {
            var coupledNode = new TreeListComboTable("Coupled Nets", "Coupled Nets")
            {
                Tag = this,
                ExpandedHeaderFontBold = false,
            };

            // Member nets are ordered by key with NumStringComparer, so the nested listing does
            // not depend on query order.
            foreach (var net in m_queryNet.CoupledMemberNets(Descriptor).OrderBy(n => n.Key, NumStringComparer.Instance))
            {
                ExplorerNetBase netNode = m_netFactory.CreateNet(net, true, false);
                // Each member net's own explore rows become rows of the single coupled-net table.
                // Its Tag holds this node.
                netNode.GetExploreElements(pinChain, netFirst).ForEach(e => coupledNode.AddTableRow(e));
            }

            yield return coupledNode;
        }
    }
}
