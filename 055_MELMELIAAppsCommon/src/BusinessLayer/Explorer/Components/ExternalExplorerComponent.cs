/*
 * Shows an external hardware device in the explorer. All base-class behaviour is kept; only the
 * pin tree is replaced by a five-column table. The table has one row per pin on the device, and
 * each row is built through the pin object's external-hardware display method. The label gets an
 * "(External)" suffix.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    internal class ExternalExplorerComponent : ExplorerComponent
    {
        public ExternalExplorerComponent(DeviceDescriptor device,
                                         IExplorerPinFactory pinFactory,
                                         IQueryDeviceController queryDevice,
                                         INetClassesController netClasses,
                                         IQueryPinController queryPin,
                                         ITestExplorerComponent testExplorerComponent)
            : base(device, pinFactory, queryDevice, netClasses, queryPin,
                   testExplorerComponent)
        { }

        protected override TreeListComboRow GetPinTree(
            IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            var pinTable = new TreeListComboTable("Pin List", "Pin List")
            {
                ExpandedTableColumnNames = new[]
                {
                    "Pin Number", "Net", "Digital Access", "Net Disable Value",
                    "Other Busses on Net"
                }
            };
            // Only the first column, Pin Number, gets a custom sorter; the other columns keep the
            // table's own sorting.
            pinTable.ColumnSorters[0] = PinComparer.Instance;

            StringKeyCollection<PinDescriptor> pins 
                = m_queryDevice.GetPinsOnDevice(Descriptor);
            foreach (PinDescriptor pd in pins)
            {
                var pin = m_pinFactory.Create(pd);
                // The cells returned for each pin must line up with the five column names above.
                // pinChain and services are passed through unchanged.
                pinTable.AddTableRow(
						pin.GetPropertiesForDisplayOnExternalHardwareDevice(pinChain,
																			services));
            }

            return pinTable;
        }

        public override string ToString()
            => $"{base.ToString()} (External)";
    }
}
