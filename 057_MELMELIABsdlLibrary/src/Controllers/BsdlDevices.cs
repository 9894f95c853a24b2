/*
 * Lists the devices of one category from the controller's device table as display rows.
 * SetCategory stores the category and calls OnReload. Each read of Rows queries the table again
 * and builds each row through CreateRow. CreateRow fills a missing revision or manufacturer from
 * the ID code and flags rows whose file path does not exist.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BsdlLibrary.Controllers
{
    internal class BsdlDevices : ReadOnlyListViewModel, IBsdlDevices
    {
        #region Data
        readonly IBsdlLibraryController m_controller;

        readonly List<IListViewModel> m_deviceRows;
        #endregion
        #region Constructor
        public BsdlDevices(IBsdlLibraryController controller)
        {
            m_controller = controller;
            m_deviceRows = new List<IListViewModel>();
        }
        #endregion

        /// <summary>
        /// Category filter read by Rows; it stays 0 until SetCategory is called.
        /// </summary>
        long m_categoryId;
        public void SetCategory(long categoryId)
        {
            m_categoryId = categoryId;

            OnReload();
        }

        public override IEnumerable<IListViewRow> Rows
        {
            get
            {
                // Deleted rows are excluded first, because reading a field of a deleted DataRow
                // throws.
                var dataRows = from devices in m_controller.DeviceTable.AsEnumerable()
                           where devices.RowState != DataRowState.Deleted
                           where devices.Field<long>("CategoryID") == m_categoryId
                           select devices;
                // ToList returns a fixed snapshot instead of a query that would re-run against the
                // table.
                return dataRows.Select(r => CreateRow(r)).ToList();
            }
        }

        IListViewRow CreateRow(DataRow dbRow)
        {
            uint revision;
            string manufacturerName;
            uint bsdlId = dbRow.Field<uint>("IDCode");
            // A null RevisionNumber falls back to the revision encoded in the ID code.
            if (dbRow.Field<uint?>("RevisionNumber") == null)
                revision = BsdlFile.RevisionFromId(bsdlId);
            else revision = (uint)dbRow["RevisionNumber"];

            // An empty or DBNull manufacturer is looked up through the manufacturer code taken
            // from the ID code.
            if (string.IsNullOrEmpty(dbRow["Manufacturer"].ToString()))
                manufacturerName = m_controller.GetManufacturerName(BsdlFile.ManufacturerFromId(bsdlId));
            else manufacturerName = dbRow["Manufacturer"].ToString();

            // The ID is shown as eight hex digits, so 255 becomes 0x000000FF.
            var items = new string[] { string.Format("0x{0:X8}", (uint)dbRow["IDCode"]),
                                        dbRow["DeviceType"].ToString(),
                                        dbRow["Path"].ToString(),
                                        dbRow["NoPins"].ToString(),
                                        revision.ToString(),
                                        manufacturerName
                                        };

            ListViewRow row = new ListViewRow(items);

            // The row is flagged when no file exists at the stored path.
            if(!File.Exists(dbRow["Path"].ToString()))
            {
                row.FlagItem = true;
            }

            // The tag keeps the row's database keys so a selected row can be traced back to its
            // device and category.
            row.Tag = new Dictionary<string, long>() {
                { "DeviceID", (long)dbRow["DeviceID"]},
                { "CategoryID", m_categoryId}
            };
            return row;
        }
    }
}
