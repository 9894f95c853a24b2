/*
 * Shows a logic device's properties. The constructor resolves the device's logic description once
 * from its component record. GetComponentProperties yields the common rows, then name, footprint
 * and device-file rows when that description exists. In the full view it also builds a "Gates"
 * table: it takes the first pin-out that lists the device's footprint and makes one sub-table per
 * distinct truth table. Each sub-table holds one row of node values for every gate that uses it.
 * This override builds on GetCommonComponentProperties rather than the base
 * GetComponentProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    internal class LogicExplorerComponent : ExplorerComponent
    {
        private readonly IProjectState m_projectState;
        /// <summary>
        /// Null when no logic device is found for the component; every row and property below
        /// checks for that.
        /// </summary>
        private readonly LogicDevice m_logicDevice;

        public LogicExplorerComponent(DeviceDescriptor device,
                                      IExplorerPinFactory pinFactory,
                                      IQueryDeviceController queryDevice,
                                      INetClassesController netClasses,
                                      IQueryPinController queryPin,
                                      IProjectState projectState,
                                      ITestExplorerComponent testExplorerComponent)
            : base(device, pinFactory, queryDevice, netClasses, queryPin,
                   testExplorerComponent)
        {
            m_projectState = projectState;
            NCComponent comp = m_netClasses.GetNCComponent(device);
            // Resolved once here and held in a readonly field, so every later property call for
            // this instance uses this result.
            m_logicDevice = m_queryDevice.GetLogicDevice(comp);
        }

        public override IEnumerable<TreeListComboRow> GetComponentProperties(
            bool isSummary, IEnumerable<PinDescriptor> pinChain)
        {
            foreach (TreeListComboRow r in GetCommonComponentProperties())
                yield return r;

            if (m_logicDevice != null)
            {
                yield return new TreeListComboRow("Logic Name", LogicName);
                yield return new TreeListComboRow("Footprint", FootPrint);
                yield return new TreeListComboRow("Device File", DeviceFile);

                // Looked up by namespace and device-type key; the result can be null, which is
                // checked next.
                LogicDeviceType type
                    = m_logicDevice.LDDFile.LogicDeviceTypes
                            [m_logicDevice.Namespace, m_logicDevice.DeviceTypeKey];
                if (type != null)
                {
                    // Matches by footprint text, and only the first matching pin-out is used. If
                    // none matches, no Gates table is yielded.
                    LogicPinOut po = type.PinOuts.Cast<LogicPinOut>()
                                         .Where(pinOut => pinOut.FootPrintNames.Contains(
                                                    FootPrint))
                                         .FirstOrDefault();

                    if (!isSummary && po != null)
                    {
                        var gates = new TreeListComboTable("Gates", "Gates");
                        // One table per distinct truth-table key, titled "TruthTable-{key}" with
                        // the key as row data. For example, gates using keys A, A and B give two
                        // tables.
                        IEnumerable<TreeListComboTable> truthTables
                            = po.LogicGates.Cast<LogicGate>()
                                .Select(lg => lg.TruthTableKey).Distinct()
                                .Cast<string>().Select(tt =>
                                    new TreeListComboTable($"TruthTable-{tt}",
                                                           tt));
                        // ToDictionary needs unique keys, and the Distinct above provides them as
                        // long as each table's first row-data value is its key. The per-gate
                        // lookup below relies on the same match with TruthTableKey.
                        Dictionary<string, TreeListComboTable> tableByTruthTable
                            = truthTables.ToDictionary(tt => tt.RowData.First());
                        // Sub-tables are added to Gates before any gate rows are added to them in
                        // the loop below.
                        tableByTruthTable.Values.ForEach(r =>
                        {
                            gates.AddTableRow(r);
                        });

                        foreach (LogicGate lg in po.LogicGates)
                        {
                            TreeListComboTable truthTable
                                = tableByTruthTable[lg.TruthTableKey];
                            // Set again for every gate that shares a truth table, each time to
                            // that truth table's pin list.
                            truthTable.ExpandedTableColumnNames
                                = ((TruthTable) m_logicDevice.LDDFile.TruthTables[
                                     m_logicDevice.Namespace, lg.TruthTableKey]).Pins
                                   .ToArray();
                            truthTable.AddTableRow(new TreeListComboRow(
                                                       lg.Nodes));
                        }

                        yield return gates;
                    }
                }
            }
        }

        public override ChainLinkType LinkType => ChainLinkType.LogicComponent;

        private string LogicName => m_logicDevice?.DeviceTypeKey;

        private string FootPrint => m_logicDevice?.FootPrintToString;

        private string DeviceFile
            => m_logicDevice != null
                ? m_projectState.GetRelativeProjectFilename(
                    m_logicDevice.LDDFile.File.ProjectFileName)
                : null;

        public override string ToString()
            => $"{base.ToString()} (Logic)";
    }
}
