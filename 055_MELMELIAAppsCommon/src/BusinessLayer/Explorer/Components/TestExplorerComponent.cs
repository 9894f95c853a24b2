/*
 * Supplies the test-specific parts of the explorer view for one device: a summary row naming its
 * device file, a Busses table with one sub-table per bus, and the default expand and sort state
 * for that table. Bus data comes from the bus, pin and net query controllers. Each bus's pin rows
 * come from an ExplorerBus built by the injected factory. GetPropertiesDefaultState keys its
 * entries with the same "Busses" and "Bus-{name}" names that GetBussesTable gives its tables, so
 * the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.TreeList;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    [Lifetime(Lifetime.Instance)]
    internal class TestExplorerComponent : ITestExplorerComponent
    {
        public TestExplorerComponent(IQueryDeviceController queryDevice, IQueryBusController queryBus, IQueryPinController queryPin, INetClassesController netClasses,
            Func<DeviceBusDescriptor, PinAccessCollection, ExplorerBus> busFactory)
        {
            m_queryDevice = queryDevice;
            m_queryPin = queryPin;
            m_netClasses = netClasses;
            m_queryBus = queryBus;
            m_busFactory = busFactory;
        }

        /// <summary>
        /// Lazy iterator: the device search runs only when the result is enumerated. It yields one
        /// Device File row for the first device whose board name and reference match, or nothing
        /// when none matches.
        /// </summary>
        public IEnumerable<TreeListComboRow> GetTestSpecificComponentSummaryNodes(
            IEnumerable<PinDescriptor> pinChain,
            DeviceDescriptor descriptor)
        {
            ProjectClasses.TestDevice device = m_queryDevice
                .AllDeviceFiles.SelectMany(f => f.Devices, (f, d) => new { file = f, device = d })
                .Where(a => ((ProjectClasses.Device)a.device).Board.Name == descriptor.BoardName && ((ProjectClasses.Device)a.device).Reference == descriptor.Reference)
                .Select(a => a.device).FirstOrDefault();

            if (device != null)
            {
                string filename = m_queryDevice.AppendLibraryNameToFile(device.Filename);
                yield return new TreeListComboRow("Device File", filename);
            }
        }

        public IEnumerable<ExpandAndSortData> GetPropertiesDefaultState(DeviceDescriptor descriptor)
        {
            // Each bus table is sorted ascending on column 3, the fourth cell, which holds the bit
            // index label written by GetBussesTable.
            IEnumerable<ExpandAndSortData> busChildrenData = m_queryBus.GetBussesOnDevice(descriptor)
                .Select(b => new ExpandAndSortData($"Bus-{b.BusName}") { Column = 3, Ascending = true });

            IEnumerable<ExpandAndSortData> data = busChildrenData.Concat(new[]
            {
                new ExpandAndSortData("Busses") { Ascending = true, Column = 0 }
            });

            return data;
        }

        public TreeListComboTable GetBussesTable(IEnumerable<PinDescriptor> pinChain, DeviceDescriptor descriptor, PinAccessCollection accessCollection)
        {
            var bussesTable = new TreeListComboTable("Busses", new[] { "Busses" });
            bussesTable.ExpandedTableColumnNames = new[] { "Bus", "JTAG Access", "Disable Value", "Pins" };

            foreach (DeviceBusDescriptor busDescriptor in m_queryBus.GetBussesOnDevice(descriptor))
            {
                string busName = busDescriptor.BusName;
                IEnumerable<PinDescriptor> descriptors = m_queryBus.GetPinsOnBus(busDescriptor);
                // A null pin maps to a null net and a null net to a null net class, so the
                // sequence given to BusAccess keeps one entry per bus pin, in order.
                IEnumerable<NetDescriptor> netDescriptors = descriptors.Select(p => p != null ? m_queryPin.GetNet(p) : null);
                IEnumerable<NetClasses.NCNetBase> classes = netDescriptors.Select(n => n != null ? m_netClasses.GetNCNet(n) : null);

                TestCoverage.AccessLayer.NetAccess busAccess = accessCollection.BusAccess(classes);
                BusDisableValue? busDisableValue = m_queryBus.GetBusDisableValue(busDescriptor);

                // A bus without a disable value shows an empty cell.
                string disableValue = busDisableValue.HasValue ? busDisableValue.Value.GetDescription() : string.Empty;
                IEnumerable<string> names = m_queryBus.GetPinNamesFromDeviceFile(busDescriptor);

                TreeListComboTable bus = new TreeListComboTable($"Bus-{busName}", new[]
                {
                    busName,
                    busAccess.GetDescription(),
                    disableValue,
                    names.StringJoin(", ")
                });

                // The expanded header repeats the bus's own name, access and disable value, with
                // Bus Order as the fourth heading above the bit index column.
                bus.ExpandedTableColumnNames = new[] { busName, busAccess.GetDescription(), disableValue, "Bus Order" };

                ExplorerBus explorerBus = m_busFactory(busDescriptor, accessCollection);

                // Reversing puts the last pin of explorerBus.Pins at index 0, and that pin is
                // labelled LSB.
                List<ExplorerBusPin> reverseExplorerOrder = explorerBus.Pins.Reverse().ToList();

                // Example with four pins: the labels are "0 (LSB)", "1", "2" and "3 (MSB)". A
                // single pin gets only "0 (LSB)" because the LSB test comes first.
                for (int i = 0; i < reverseExplorerOrder.Count; i++)
                {
                    string iString = i.ToString();
                    if (i == 0)
                    {
                        iString += " (LSB)";
                    }
                    else if (i == reverseExplorerOrder.Count - 1)
                    {
                        iString += " (MSB)";
                    }

                    // The third cell is left empty and lines up under the disable value column.
                    var row = new TreeListComboRow(reverseExplorerOrder[i].Name, reverseExplorerOrder[i].PinAccess, string.Empty, iString)
                    {
                        FlagItem = !reverseExplorerOrder[i].ExistsInCircuit,
                        Tag = reverseExplorerOrder[i].Descriptor
                    };

                    // Pins missing from the circuit are flagged and never dimmed; pins that are
                    // present are dimmed when they appear in pinChain.
                    if (reverseExplorerOrder[i].ExistsInCircuit)
                    {
                        row.DimItem = pinChain.Contains(reverseExplorerOrder[i].Descriptor);
                    }

                    bus.AddTableRow(row);
                }

                bussesTable.AddTableRow(bus);
            }

            return bussesTable;
        }

        private readonly IQueryBusController m_queryBus;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly IQueryPinController m_queryPin;
        private readonly INetClassesController m_netClasses;
        /// <summary>
        /// Called once per bus in GetBussesTable to build the pin list for that bus with the given
        /// access collection.
        /// </summary>
        private readonly Func<DeviceBusDescriptor, PinAccessCollection, ExplorerBus> m_busFactory;
    }
}
