using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.TreeModel;

namespace MELMELIA.BsdlLibrary.Controllers
{
    /// <summary>What the library dialogs show and do: the category tree, the device list and info, and the edits.</summary>
    internal interface IBsdlDialogController
    {
        IBsdlCategories CategoryModel { get; }

        IBsdlDevices DeviceModel { get; }

        IDeviceInfo DeviceInfo { get; }

        DialogResult OpenCustomCellDialog(long deviceId, IEnumerable<CustomCell> customCells);

        DialogResult OpenEditCategoryDialog(long categoryId);

        /// <summary>
        /// Adds the device of a BSDL file; when it has custom cells, findCustomCells asks whether to
        /// supply their packages (declining leaves the device out). Returns the maker's name.
        /// </summary>
        string AddDevice(string bsdlPath, Func<DialogResult> findCustomCells);

        void RemoveDevices(IEnumerable<MELMELIAListViewItem> selectedDevices);

        long AddCategory(TreeNode selectedTreeNode);

        void RemoveCategory(TreeNode selectedTreeNode, bool deleteContainedDevices);
    }

    /// <summary>The library's categories as a tree, each node tagged with its category id.</summary>
    internal interface IBsdlCategories
    {
        IEnumerable<ITreeModel> GetCategories();
    }

    /// <summary>The rows of the info pane: about one device, or about one category.</summary>
    internal interface IDeviceInfo
    {
        IListViewModel GetDeviceInfo(ListViewItem deviceItem);

        IListViewModel GetCategoryListing(long categoryId);
    }
}
