/*
 * Shows a passive device: the base component properties followed by a "PDD File" row. That row
 * appears only when the query controller finds a PDD connection for the component, and its file
 * name has the library name appended. The label gets a "(Passive)" suffix.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    internal class PassiveExplorerComponent : ExplorerComponent
    {
        public PassiveExplorerComponent(DeviceDescriptor device,
                                        IExplorerPinFactory pinFactory,
                                        IQueryDeviceController queryDevice,
                                        INetClassesController netClasses,
                                        IQueryPinController queryPin,
                                        ITestExplorerComponent testExplorerComponent)
            : base(device, pinFactory, queryDevice, netClasses, queryPin,
                   testExplorerComponent)
        { }

        /// <summary>
        /// Recomputed on every read. GetComponentProperties reads it twice, so the connection
        /// lookup runs twice when a file exists.
        /// </summary>
        private string DeviceFile
        {
            get
            {
                var conn = m_queryDevice.GetPDDConnection(Component);
                return 
                    conn != null
                        ? m_queryDevice.AppendLibraryNameToFile(
                            conn.PDDFile.Filename)
                        : null;
            }
        }

        public override IEnumerable<TreeListComboRow> GetComponentProperties(
            bool isSummary, IEnumerable<PinDescriptor> pinChain)
        {
            var props = new List<TreeListComboRow>();
            if (DeviceFile != null)
                props.Add(new TreeListComboRow("PDD File", DeviceFile));

            // The PDD row, when present, always comes after every base row.
            return base.GetComponentProperties(isSummary, pinChain)
                       .Concat(props);
        }

        public override string ToString()
            => $"{base.ToString()} (Passive)";
    }
}
