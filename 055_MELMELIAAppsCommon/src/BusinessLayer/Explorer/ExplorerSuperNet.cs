/*
 * Explorer view of a super net, a net that groups linked member nets. GetProperties yields summary
 * rows, one pull row per member net that has pulls, disable value, read/write access, 1149.6 info
 * and terminated reference nets, then a Pin List table of every connected pin. It yields nothing
 * if the net has no NCSuperNet or no member nets. GetExploreElements yields one "Linked Nets"
 * table that holds each member net's explorer tree, ordered by net key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    internal class ExplorerSuperNet : ExplorerNetBase
    {
        public delegate ExplorerSuperNet Factory(NetDescriptor net); //Factory Delegate

        private readonly IExplorerNetFactory m_netFactory;

        public ExplorerSuperNet(NetDescriptor net, 
                                IQueryNetController queryNet, 
                                IQueryPinController queryPin,
                                INetClassesController netClasses,
                                IExplorerPinFactory explorerPinFactory, 
                                IExplorerNetFactory netFactory) 
            : base(net, queryNet, queryPin, netClasses, explorerPinFactory)
        {
            m_netFactory = netFactory;
        }

        public override string PropertiesDisplayName
        {
            get
            {
                return "Linked Nets";
            }
        }

        public override IEnumerable<TreeListComboRow> GetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            NCSuperNet superNet;
            // The as-cast yields null when the net's SuperNet is missing or of another type. In
            // either case no rows are produced.
            if ((superNet = m_netClasses.GetNCNet(Descriptor).SuperNet as NCSuperNet) == null)
            {
                yield break;
            }
            // Materialised once so the member nets can be counted and then iterated twice without
            // querying again.
            var memberNets = m_queryNet.MemberNets(Descriptor).ToList();
            if (memberNets.Count == 0)
            {
                yield break;
            }
            var numNets = memberNets.Count;
            yield return new TreeListComboRow("Number of Nets", numNets.ToString());

            var netType = m_queryNet.GetCategoryDescription(Descriptor);
            yield return new TreeListComboRow("Net Type/Access", netType);

            var numPins = superNet.ConnectedPinCount;
            yield return new TreeListComboRow("Number of Pins", numPins.ToString());
 
            var memberNetList = memberNets.Select(n => m_queryNet.DisplayName(n));
            yield return new TreeListComboRow("Linked Nets", memberNetList.StringJoin(", "));

            // Each member net with a non-empty pull description adds its own "Pulls" row, so
            // several rows may share that label.
            foreach (var net in memberNets)
            {
                var pulls = m_queryNet.GetPullDescription(net);
                if (!String.IsNullOrEmpty(pulls))
                {
                    yield return new TreeListComboRow("Pulls", pulls);
                }
            }
            string disableValue, tristateDescr;
            disableValue = m_queryNet.GetConstantValueDescription(Descriptor, out tristateDescr);
            // A row is only produced when the constant-value description is non-empty. A tristate
            // description on its own does not create a Disable Value row.
            if (!string.IsNullOrEmpty(disableValue))
            {
                if (!string.IsNullOrEmpty(tristateDescr))
                {
                    //if tristate description has been returned, this takes precedence
                    disableValue = tristateDescr;
                }
                yield return new TreeListComboRow("Disable Value", disableValue);
            }      
            // Access is read from the services' pin access collection, indexed by the net-classes
            // net for this descriptor.
            var netAccess = services.PinAccess[m_netClasses.GetNCNet(Descriptor)];

            yield return new TreeListComboRow("Read Access", netAccess.GetNetLongReadDescription());
            yield return new TreeListComboRow("Write Access", netAccess.GetNetLongWriteDescription());
            var dot6InfoString = m_queryNet.GetDot6Info(Descriptor);
            if (!string.IsNullOrEmpty(dot6InfoString))
            {
                yield return new TreeListComboRow("1149.6 JTAG Access", dot6InfoString);
            }
            // One row is added per terminated reference net, all with the same label.
            foreach (var nr in m_queryNet.TerminatedReferenceNets(Descriptor))
            {
                yield return new TreeListComboRow("Terminated to Reference Voltage", nr);
            }
            var tableBuilder = new TreeListComboTable("Pin List", "Pin List") 
            {
                ExpandedTableColumnNames = new[] { "Pin Number", "Net", "Disable Value", "Busses" }
            };
            var pinTree = tableBuilder;
            pinTree.ColumnSorters[0] =  PinComparer.Instance;

            // The Select is lazy, so each explorer pin is created as the loop below reaches it.
            var allPins = m_queryNet.AllConnectedPins(Descriptor)
                                    .Select(pin => m_explorerPinFactory.Create(pin));
            foreach (var pin in allPins)
            {    
                pinTree.AddTableRow(pin.PinOnOtherNetProperties(pinChain, services));
            }
            yield return tableBuilder;
        }

        /// <summary>
        /// Only the Pin List gets a default state: expanded and sorted ascending on column 0.
        /// </summary>
        public override ExpandAndSortDataCollection GetPropertiesDefaultState()
        {
            return new ExpandAndSortDataCollection(new[]
            {
                new ExpandAndSortData("Pin List") {Ascending = true, Column = 0, ItemExpanded = true},
            });
        }

        public override IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst)
        {
            var memberNets = m_queryNet.MemberNets(Descriptor);
            // The member nets are enumerated here for the emptiness check and again when ordering
            // below.
            if (!memberNets.Any())
            {
                yield break;
            }
            var displayName = "Linked Nets";

            var netTreeBuilder = new TreeListComboTable(displayName, displayName)
            {
                Tag = this,
                ExpandedHeaderFontBold = false
            };

            // Ordered by net key with NumStringComparer so the linked nets appear in a stable
            // order.
            var orderedNets = memberNets.OrderBy(n => n.Key, NumStringComparer.Instance);
            foreach (NetDescriptor netDesc in orderedNets)
            {
                ExplorerNetBase net = m_netFactory.CreateNet(netDesc, false, false);
                netTreeBuilder.AddTableRow(net.ExplorerTree(pinChain));
            }
            yield return netTreeBuilder;
        }

    }
}
