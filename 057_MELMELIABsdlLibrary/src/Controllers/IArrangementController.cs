/*
 * Operations the BSDL library views use to get category, device and device-info models, open the
 * custom-cell and category dialogs, and add or remove devices and categories.
 * ArrangementController implements it over the shared library controller, and tree nodes and list
 * items pass ids through their Tag values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Common;
using MELMELIA.Controls;


namespace MELMELIA.BsdlLibrary.Controllers
{
    internal interface IArrangementController
    {
        IBsdlCategories CategoryModel
        {
            get;
        }

        IBsdlDevices DeviceModel
        {
            get;
        }

        IDeviceInfo DeviceInfo
        {
            get;
        }

        DialogResult OpenCustomCellDialog(int deviceIdNo, params string[] customCellDefs);

        DialogResult OpenCustomCellDialog(int deviceIdNo, IEnumerable<CustomCell> customCellDefs);

        DialogResult OpenEditCategoryDialog(int categoryId);

        string AddDevice(string bsdlPath, DialogResultDisplayer customCellPicker);

        void RemoveDevices(IEnumerable<MELMELIAListViewItem> selectedDevices);

        int AddCategory(TreeNode selectedTreeNode);

        void RemoveCategory(TreeNode selectedTreeNode, bool deleteHousedDevices);
    }
}
