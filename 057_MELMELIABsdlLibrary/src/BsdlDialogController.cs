/*
 * Connects the library dialogs to the library controller: it builds models over the controller,
 * opens modal dialogs, and turns device and category requests into controller calls. Adding a
 * device first adds it through the controller, then either saves or calls RevertLibraryChanges and
 * throws when custom cell information is not supplied. Removing devices collects the failure
 * messages and throws them once at the end. The category model and device info are built anew on
 * each read, while the device model is created once in the constructor and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Controls.Lists;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary
{
    internal class BsdlDialogController : IBsdlDialogController
    {
        private readonly IBsdlLibraryController m_control;
        private readonly IBsdlDevices m_deviceModel;

        public BsdlDialogController(IBsdlLibraryController libraryControl)
        {
            m_control = libraryControl;
            m_deviceModel = new BsdlDevices(m_control);
        }

        public IBsdlCategories CategoryModel
        {
            get
            {
                return new BsdlCategories(m_control);
            }
        }

        public IBsdlDevices DeviceModel
        {
            get
            {
                return m_deviceModel;
            }
        }

        public IDeviceInfo DeviceInfo
        {
            get
            {
                return new DeviceInfo(m_control);
            }
        }

        public virtual DialogResult OpenCustomCellDialog(long deviceId, IEnumerable<CustomCell> customCells)
        {
            // Only each cell's Definition reaches the dialog, along with the device id and the
            // controller.
            var cellsDesc = customCells.Select(c => c.Definition);
            using(var dialog = new CustomCellTypeDialog(cellsDesc, deviceId, m_control))
                return dialog.ShowDialog();
        }

        public DialogResult OpenEditCategoryDialog(long categoryId)
        {
            // Finds the hierarchy row whose HierarchyID matches; an unknown id returns Cancel
            // without showing the dialog.
            var row = m_control.HierarchyTable.Select("HierarchyID", id => id == categoryId).FirstOrDefault();
            if(row == null)
                return DialogResult.Cancel;

            var category = new Category(row);
            using(var dialog = new EditCategoryDialog(m_control, category))
                return dialog.ShowDialog();
        }

        public string AddDevice(string bsdlPath, Func<DialogResult> findCustomCells)
        {
            var bsdlFile = m_control.LibraryIoContext.CreateFile(bsdlPath, MelmeliaFileType.LOCAL_FILE);
            var deviceFile = BsdlFile.GetDeviceFromFile(bsdlFile, null);
            // The device is added before its custom cells are resolved, so both rejection paths
            // below call RevertLibraryChanges before throwing.
            var deviceId = m_control.AddDevice(deviceFile);

            if(deviceFile.CustomCells.Count > 0)
            {
                var found = findCustomCells();

                // Any answer other than Yes from the callback rejects the device, just as
                // cancelling the cell dialog does.
                if(found == DialogResult.Yes)
                {
                    var res = OpenCustomCellDialog(deviceId, deviceFile.CustomCells);
                    if(res == DialogResult.Cancel)
                    {
                        m_control.RevertLibraryChanges();
                        throw new BsdlLibraryException($"Device '{bsdlPath}' not added as custom cell information not supplied");
                    }
                }
                else
                {
                    m_control.RevertLibraryChanges();
                    throw new BsdlLibraryException($"Device '{bsdlPath}' not added as custom cell information not supplied");
                }
            }

            // Reached when the file has no custom cells, or when the cell dialog closed with any
            // result other than Cancel.
            m_control.SaveLibraryChanges();

            var manufacturerName = m_control.GetManufacturerName(deviceFile.Manufacturer);
            return manufacturerName;
        }

        public void RemoveDevices(IEnumerable<MELMELIAListViewItem> selectedDevices)
        {
            StringBuilder builder = new StringBuilder();

            foreach(var item in selectedDevices)
            {
                try
                {
                    // Tag must be a dictionary holding "DeviceID"; only BsdlLibraryException is
                    // caught, so a wrong tag type or a missing key ends the loop.
                    var idTag = (Dictionary<string, long>) item.Tag;
                    long deviceId = idTag["DeviceID"];
                    m_control.RemoveDevice(deviceId);
                }
                catch(BsdlLibraryException ex)
                {
                    builder.AppendLine(ex.Message);
                }
            }

            // Throws a single exception with one message line per failed device, after every
            // selected item has been tried.
            if(!string.IsNullOrEmpty(builder.ToString()))
            {
                throw new BsdlLibraryException(builder.ToString());
            }
        }

        public long AddCategory(TreeNode selectedTreeNode)
        {
            var category = new Category()
            {
                Name = "New Category"
            };

            if(selectedTreeNode == null)
            {
                // With no selected node, the new category goes under parent id 1.
                category.Parent = 1L;
            }
            else
            {
                // Tag must hold a boxed long; any other type throws InvalidCastException here.
                category.Parent = (long) selectedTreeNode.Tag;
            }

            return m_control.AddCategory(category);
        }

        public void RemoveCategory(TreeNode selectedTreeNode, bool deleteContainedDevices)
        {
            if(selectedTreeNode != null)
            {
                m_control.RemoveCategory((long) selectedTreeNode.Tag, deleteContainedDevices);
            }

            // Saves even when no node was selected and nothing was removed.
            m_control.SaveLibraryChanges();
        }
    }
}
