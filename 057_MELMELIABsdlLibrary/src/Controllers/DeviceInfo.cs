using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BsdlLibrary.Controllers
{
    /// <summary>
    /// The info pane's rows (name and value): a device's details with its BSDL file as a link and
    /// its custom cells (shown as missing when their package file is not found), or a category's.
    /// </summary>
    internal class DeviceInfo : IDeviceInfo
    {
        private readonly IBsdlLibraryController m_controller;

        public DeviceInfo(IBsdlLibraryController controller)
        {
            m_controller = controller;
        }

        public IListViewModel GetDeviceInfo(ListViewItem deviceItem)
        {
            long deviceId = ((Dictionary<string, long>)deviceItem.Tag)["DeviceID"];
            DataRow row = m_controller.DeviceTable.Select<long>("DeviceID", id => id == deviceId).First();
            BsdlFile device = m_controller.GetDeviceFromRecord(row);

            var rows = new List<IListViewRow>
            {
                new BsdlInfoRow("Device Type", device.DeviceType),
                new BsdlInfoRow("ID Code", string.Format("0x{0:X8}", device.Id)),
                new BsdlInfoRow("Mask", string.Format("0x{0:X8}", device.Mask)),
                new BsdlInfoRow("Manufacturer", m_controller.GetManufacturerName(device.Manufacturer)),
                new BsdlInfoRow("No Of Pins", device.NoOfPins.ToString()),
                new BsdlInfoRow("Revision", device.RevisionNumber.ToString()),
                new BsdlInfoRow("Path", row["Path"].ToString()) { Type = BsdlInfoListViewItemType.Link },
            };

            foreach (string cellType in CellTypes(m_controller, deviceId))
            {
                rows.Add(new BsdlInfoRow("Custom Cell", cellType)
                {
                    Type = PackageFound(m_controller, deviceId, cellType) ? BsdlInfoListViewItemType.ValidCustomCell : BsdlInfoListViewItemType.InvalidCustomCell,
                    Tag = deviceId,
                });
            }
            return new InfoRows(rows);
        }

        public IListViewModel GetCategoryListing(long categoryId)
        {
            var rows = new List<IListViewRow>();
            DataRow row = m_controller.HierarchyTable.Select<long>("HierarchyID", id => id == categoryId).FirstOrDefault();
            if (row != null)
            {
                var category = new Category(row);
                rows.Add(new BsdlInfoRow("Name", category.Name));
                rows.Add(new BsdlInfoRow("Devices", m_controller.GetDevicesInCategory(categoryId).Count().ToString()));
                if (!string.IsNullOrEmpty(category.URL))
                {
                    rows.Add(new BsdlInfoRow("URL", category.URL) { Type = BsdlInfoListViewItemType.Link });
                }
                if (!string.IsNullOrEmpty(category.Comments))
                {
                    rows.Add(new BsdlInfoRow("Comments", category.Comments));
                }
            }
            return new InfoRows(rows);
        }

        /// <summary>The custom cell types the library holds for the device.</summary>
        private static IEnumerable<string> CellTypes(IBsdlLibraryController controller, long deviceId)
        {
            return controller.CustomCellTypesTable.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted && r.Field<long>("DeviceID") == deviceId)
                .Select(r => r.Field<string>("CellType").Trim())
                .Distinct()
                .ToList();
        }

        /// <summary>True when the package file chosen for the device's cell type is found.</summary>
        internal static bool PackageFound(IBsdlLibraryController controller, long deviceId, string cellType)
        {
            return controller.CustomCellTypesTable.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted && r.Field<long>("DeviceID") == deviceId)
                .Where(r => r.Field<string>("CellType").Trim() == cellType)
                .Select(r => r.Field<string>("PackagePath"))
                .Any(path => !string.IsNullOrEmpty(path) && File.Exists(controller.LibraryIoContext.GetFullPath(path)));
        }

        private sealed class InfoRows : ReadOnlyListViewModel
        {
            private readonly List<IListViewRow> m_rows;

            public InfoRows(List<IListViewRow> rows)
            {
                m_rows = rows;
            }

            public override IEnumerable<IListViewRow> Rows => m_rows;
        }
    }
}
