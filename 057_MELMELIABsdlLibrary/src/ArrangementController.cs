/*
 * Connects the BSDL library views to the shared library controller by handing out category, device
 * and device-info models and by running device and category edits and their modal dialogs. Adding
 * a device works in stages. It parses the BSDL file and registers the device. If the file declares
 * custom cells, it asks the caller whether to supply them and opens the custom-cell dialog. It
 * undoes the registration when either step is declined. Only then does it save and report parse
 * warnings. The device model is built once per instance, while the category model and device info
 * are rebuilt on every read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.BsdlLibrary
{
    internal class ArrangementController : IArrangementController
    {
        IBsdlLibraryController m_control;
        private readonly IBsdlDevices m_deviceModel;

        public ArrangementController(IBsdlLibraryController libraryControl)
        {
            this.m_control = libraryControl;
            this.m_deviceModel = new BsdlDevices(m_control);
        }

        #region IArrangementController members
        /// <summary>
        /// Each read builds a new BsdlCategories over the controller, so two reads give two
        /// distinct objects, unlike DeviceModel.
        /// </summary>
        public IBsdlCategories CategoryModel
        {
            get { return new BsdlCategories(m_control); }
        }

        public IBsdlDevices DeviceModel
        {
            get { return this.m_deviceModel; }
        }

        public IDeviceInfo  DeviceInfo
        {
            get { return new DeviceInfo(m_control); }
        }

        /// <summary>
        /// The dialog is disposed as soon as ShowDialog returns, and its closing result is passed
        /// back unchanged.
        /// </summary>
        public DialogResult OpenCustomCellDialog(int deviceId, params string[] customCellDefs)
        {
            using ( CustomCellTypeDialog cellDialog = new CustomCellTypeDialog(customCellDefs, deviceId, m_control) )
            {
                return cellDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Reduces each cell to its Definition string and forwards to the params overload, so both
        /// overloads open the same dialog.
        /// </summary>
        public virtual DialogResult OpenCustomCellDialog(int deviceId, IEnumerable<CustomCell> customCells)
        {
            List<string> custCellDefs = new List<string>();
            foreach ( CustomCell cell in customCells )
            {
                custCellDefs.Add(cell.Definition);
            }
            return OpenCustomCellDialog(deviceId, custCellDefs.ToArray());
        }

        public DialogResult OpenEditCategoryDialog(int categoryId)
        {
            // Takes the first HierarchyTable row whose HierarchyID equals categoryId; an unknown
            // id returns Cancel without showing any dialog.
            DataRow cat = m_control.HierarchyTable.Select("HierarchyID", new Func<int, bool>(id => id == categoryId)).FirstOrDefault();
            if ( cat == null )
            {
                return DialogResult.Cancel;
            }
            using ( EditCategoryDialog dialog = new EditCategoryDialog(m_control, new Category(cat)) )
            {
                return dialog.ShowDialog();
            }
        }

        ///<inheritdoc />
        /// <exception cref="BsdlLibraryException"/>
        /// <exception cref="BsdlWarningException"/>
        public string AddDevice(string bsdlPath, DialogResultDisplayer findCustomCells)
        {
            MelmeliaFile dev = new MelmeliaFile(bsdlPath, MelmeliaFileType.Bsdl, m_control.LibraryIoContext.BaseContext);
            BsdlFile devFile = BsdlFile.GetDeviceFromFile(dev, null);

            // The device is registered before custom cells are resolved so the dialog has a device
            // id to attach selections to; each decline path below reverts this add before
            // throwing.
            int addedId = m_control.AddDevice(devFile);

            if ( devFile.CustomCells.Count != 0 )
            {
                // Only a Yes from the caller's prompt leads to the dialog; No, Cancel or any other
                // result reverts the add.
                DialogResult result = findCustomCells();

                if ( result == DialogResult.Yes )
                {
                    DialogResult picked = OpenCustomCellDialog(addedId, devFile.CustomCells);

                    // Only Cancel from the dialog reverts; any other closing result keeps the
                    // device.
                    if ( picked == DialogResult.Cancel )
                    {
                        m_control.RevertAddDevice();
                        throw new BsdlLibraryException("Device '" + bsdlPath + "' not added as custom cell information not supplied");
                    }
                }
                else
                {
                    m_control.RevertAddDevice();
                    throw new BsdlLibraryException("Device '" + bsdlPath + "' not added as custom cell information not supplied");
                }
            }
            // Saving happens before warnings are checked, so a BsdlWarningException means the
            // device was added and saved; its message lists each warning's FormattedMessage on its
            // own line.
            m_control.SaveLibraryChanges();
            if ( devFile.ParseWarning.Any() )
            {
                StringBuilder str = new StringBuilder();
                foreach ( Warning warn in devFile.ParseWarning )
                {
                    str.AppendLine(warn.FormattedMessage);
                }

                throw new BsdlWarningException("BSDL Parse Warning: " + str.ToString());
            }
            return m_control.GetManufacturerName(devFile.Manufacturer);
        }

        /// <summary>
        /// Each item's Tag must be a Dictionary&lt;string, int&gt; holding "DeviceID".
        /// BsdlLibraryException messages are gathered so the remaining devices are still processed,
        /// then thrown together; any other exception, such as a bad Tag cast, stops the loop at
        /// once.
        /// </summary>
        public void RemoveDevices(IEnumerable<MELMELIAListViewItem> selectedDevices)
        {
            StringBuilder str = new StringBuilder();
            foreach ( MELMELIAListViewItem dev in selectedDevices )
            {
                int devId;
                try
                {
                    devId = (int)((Dictionary<string, int>)dev.Tag)["DeviceID"];
                    m_control.RemoveDevice(devId);
                }
                catch ( BsdlLibraryException ex )
                {
                    str.AppendLine(ex.Message);
                }
            }
            if(!string.IsNullOrEmpty(str.ToString()))
            {
                throw new BsdlLibraryException(str.ToString());
            }
        }

        public int AddCategory(TreeNode selectedTreeNode)
        {
            Category cat = new Category()
            {
                Name = "New Category",
            };
            
            if ( selectedTreeNode == null ) // default to the root node
            {
                cat.Parent = 1;
            }
            else
            {
                // A non-null node's Tag must hold a boxed int category id, otherwise the cast
                // throws.
                cat.Parent = (int)selectedTreeNode.Tag;
            }
            return this.m_control.AddCategory(cat);
        }

        public void RemoveCategory(TreeNode selectedTreeNode, bool deleteHousedDevices)
        {
            if ( selectedTreeNode != null )
            {
                m_control.RemoveCategory((int)selectedTreeNode.Tag, deleteHousedDevices);
            }
            // Changes are saved even when no node was selected and nothing was removed.
            m_control.SaveLibraryChanges();
        }
        #endregion
    }
}
