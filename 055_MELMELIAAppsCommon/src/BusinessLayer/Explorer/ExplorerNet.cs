/*
 * Shows a single net in the explorer and its properties panel. GetProperties returns rows for
 * category, direct pin count, pulls, linked supernet members, disable value, this net's own
 * read/write access, 1149.6 information and reference terminations, and ends with a table of
 * directly connected pins. GetPropertiesDefaultState opens that "Pin List" table sorted ascending
 * on its first column. GetExploreElements hands off to the base class's ExplorerTree.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    internal class ExplorerNet : ExplorerNetBase
    {
        public delegate ExplorerNet Factory(NetDescriptor net);

        public ExplorerNet(NetDescriptor net, IQueryNetController queryNet, IQueryPinController queryPin, INetClassesController netClasses, IExplorerPinFactory explorerPinFactory) :
            base(net, queryNet, queryPin, netClasses, explorerPinFactory)
        {
        }

        public override string PropertiesDisplayName => "Net: " + m_queryNet.DisplayName(Descriptor);

        public override IEnumerable<TreeListComboRow> GetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            var ncNet = m_netClasses.GetNCNet(Descriptor);

            // An unresolved net gives one message row instead of an empty sequence.
            if (ncNet == null)
            {
                yield return new TreeListComboRow("Net cannot be found");
            }
            else
            {
                string type = m_queryNet.GetCategoryDescription(Descriptor);

                yield return new TreeListComboRow("Net Type/Access", type);

                // Only directly connected pins are counted, not pins reached through the supernet.
                int pinCount = m_queryNet.DirectlyConnectedPins(Descriptor).Count();

                yield return new TreeListComboRow("Number of Pins", pinCount.ToString());

                string pulls = m_queryNet.GetPullDescription(Descriptor);

                if (!string.IsNullOrEmpty(pulls))
                {
                    yield return new TreeListComboRow("Pulls", pulls);
                }

                // Member names are joined with ", " and shown only when the net belongs to a
                // supernet.
                if (m_queryNet.IsPartOfSuperNet(Descriptor))
                {
                    var nets = m_queryNet.MemberNets(Descriptor).Select(n => m_queryNet.DisplayName(n));

                    yield return new TreeListComboRow("Linked Nets", nets.StringJoin(", "));
                }

                // When a min/max form of the constant value exists, it replaces the plain
                // description. Nothing is shown when the plain description is empty.
                string disable = m_queryNet.GetConstantValueDescription(Descriptor, out string disableMinMax);

                if (!string.IsNullOrEmpty(disable))
                {
                    if (!string.IsNullOrEmpty(disableMinMax))
                    {
                        disable = disableMinMax;
                    }

                    yield return new TreeListComboRow("Disable Value", disable);
                }

                // Access comes from this net alone, unlike the coupled view, which combines its
                // member nets.
                var access = services.PinAccess[ncNet];

                yield return new TreeListComboRow("Read Access", access.GetNetLongReadDescription());
                yield return new TreeListComboRow("Write Access", access.GetNetLongWriteDescription());

                string dot6 = m_queryNet.GetDot6Info(Descriptor);

                if (!string.IsNullOrEmpty(dot6))
                {
                    yield return new TreeListComboRow("1149.6 JTAG Access", dot6);
                }

                foreach (var net in m_queryNet.TerminatedReferenceNets(Descriptor))
                {
                    yield return new TreeListComboRow("Terminated to Reference Voltage", net);
                }

                yield return GetPinTree(pinChain, services);
            }
        }

        public override ExpandAndSortDataCollection GetPropertiesDefaultState()
        {
            // The "Pin List" key must match the table name built in GetPinTree for this state to
            // apply.
            return new ExpandAndSortDataCollection(new[]
            {
                new ExpandAndSortData("Pin List")
                {
                    Ascending = true,
                    CanSort = true,
                    Column = 0,
                    ItemExpanded = true
                }
            });
        }

        public override IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst)
        {
            yield return ExplorerTree(pinChain);
        }

        private TreeListComboRow GetPinTree(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            var pinList = new TreeListComboTable("Pin List", "Pin List")
            {
                ExpandedTableColumnNames = new[] {"Pin Number", "Disable Value", "Busses"}
            };

            // Lazy projection, so a fresh explorer pin object is created for each direct pin while
            // the loop runs.
            var pins = m_queryNet.DirectlyConnectedPins(Descriptor).Select(p => m_explorerPinFactory.Create(p));

            foreach (var p in pins)
            {
                pinList.AddTableRow(p.PinOnNetProperties(pinChain, services));
            }

            return pinList;
        }
    }
}
