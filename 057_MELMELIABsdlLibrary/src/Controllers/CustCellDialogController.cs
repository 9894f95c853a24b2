/*
 * Drives the custom-cell dialog for a single device. It resolves that device's BSDL file and
 * exposes a title, a path and a tree model. It adds, removes or selects the package files that
 * supply definitions for custom cell types. At construction for every requested cell type, and
 * again after each change, it checks the library's definition table and selects the package for
 * the device automatically when exactly one live package defines that cell type. The second
 * constructor takes the model and BSDL file directly and leaves DialogTitle and DevicePath unset.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Common;

namespace MELMELIA.BsdlLibrary.Controllers
{
    internal class CustCellDialogController : ICustCellDialogController
    {
        private readonly IBsdlLibraryController m_libraryController;
        private readonly MelmeliaFile m_deviceBsdlFile;
        private readonly int m_deviceId;
        private readonly string[] m_cellTypes;

        public CustCellDialogController(IBsdlLibraryController libraryController, int deviceId, params string[] cellTypes)
        {
            m_libraryController = libraryController;
            m_deviceId = deviceId;
            this.m_cellTypes = cellTypes;

            // First() throws if no DeviceTable row has this deviceId, so the device must already
            // be in the library.
            string bsdlPath = m_libraryController.DeviceTable
                .Select("DeviceID", new Func<int, bool>(id => id == deviceId))
                .First()["Path"].ToString();

            m_deviceBsdlFile = new MelmeliaFile(bsdlPath, MelmeliaFileType.Bsdl, this.m_libraryController.LibraryIoContext.BaseContext);
            CustomCellTreeModel = new CustomCellInfo(libraryController);

            DataRow device = m_libraryController.DeviceTable
                .Select("DeviceID", new Func<int, bool>(id => id == this.m_deviceId))
                .First();

            DialogTitle = "Custom Cell Information for " + (string)device["DeviceType"];
            DevicePath = (string)device["Path"];

            // Runs last because auto-selection needs m_deviceId and the library controller already
            // assigned.
            SelectRemainingDefinitions();
        }

        public CustCellDialogController(IBsdlLibraryController libraryController, ICustomCellInfoModel cellModel,
            int deviceId, MelmeliaFile bsdlFile, params string[] cellTypes)
        {
            m_libraryController = libraryController;
            this.m_deviceId = deviceId;
            this.m_deviceBsdlFile = bsdlFile;
            CustomCellTreeModel = cellModel; // <- this is why this overloaded constructor is useful for testing
            this.m_cellTypes = cellTypes;

            SelectRemainingDefinitions();
        }

        #region ICustCellDialogController Members
        public string DialogTitle
        {
            get;
            private set;
        }

        public string DevicePath
        {
            get;
            private set;
        }

        public ICustomCellInfoModel CustomCellTreeModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Each package is validated by parsing the device's BSDL file with it; a
        /// BsdlLibraryException skips only that package, and all messages are thrown together after
        /// the loop.
        /// </summary>
        public void AddDefinition(string cellDefinition, params string[] packagePaths)
        {
            StringBuilder errors = new StringBuilder();
            foreach ( string package in packagePaths )
            {
                try
                {
                    MelmeliaFile packageFile = GetPackageFile(package);
                    // test if the package is appropriate for the device by applying it and capturing any exceptions
                    BsdlFile.GetDeviceFromFile(this.m_deviceBsdlFile, packageFile);

                    // Reached only when the trial parse above did not throw.
                    m_libraryController.AddCustomCellDefinition(cellDefinition, packageFile);

                }
                catch ( BsdlLibraryException ex )
                {
                    errors.AppendLine(ex.Message);
                }

                // Runs after every package, including failed ones, so a cell type left with one
                // definition is still selected.
                SelectRemainingDefinition(cellDefinition);
            }
            if ( errors.Length > 0 )
            {
                throw new BsdlLibraryException(errors.ToString());
            }
        }

        /// <summary>
        /// The package file must exist on disk. The definition and this device's selection are both
        /// removed before auto-selecting a remaining single package.
        /// </summary>
        public void RemoveDefinition(string cellDefinition, string packagePath)
        {
            if ( File.Exists(packagePath) )
            {
                m_libraryController.RemoveCustomCellDefinition(cellDefinition, packagePath);
                m_libraryController.RemoveCustomCellSelection(this.m_deviceId, cellDefinition);
                SelectRemainingDefinition(cellDefinition);
            }
            else
            {
                throw new BsdlLibraryException("Can't remove selection: no file selected.");
            }
        }

        public void SelectDefinition(string packagePath, string cellDefinition)
        {
            // A missing file raises BsdlLibraryException rather than passing an invalid package to
            // the library.
            if ( File.Exists(packagePath) )
            {
                m_libraryController.SelectCustomCellPackage(GetPackageFile(packagePath), m_deviceId, cellDefinition);
            }
            else
            {
                throw new BsdlLibraryException("Can't submit selection: no file selected.");
            }
        }
        #endregion

        private MelmeliaFile GetPackageFile(string packageFilePath)
        {
            // Splits the path because MelmeliaFile takes the name and directory separately.
            string path = Path.GetDirectoryName(packageFilePath);
            string name = Path.GetFileName(packageFilePath);
            // Uses LibraryIoContext itself, whereas the device file in the first constructor uses
            // its BaseContext.
            MelmeliaFile package = new MelmeliaFile(name, path, MelmeliaFileType.BsdlCustomCellPackage, this.m_libraryController.LibraryIoContext);
            return package;
        }

        private void SelectRemainingDefinitions()
        {
            foreach ( string cellDef in this.m_cellTypes )
            {
                SelectRemainingDefinition(cellDef);
            }
        }

        private void SelectRemainingDefinition(string customCell)
        {
            // Deleted rows are excluded because reading their fields throws; cell types are
            // compared trimmed on both sides, so " BC_X " matches "BC_X".
            var definitions = m_libraryController.CustomCellTypeDefinitionTable.AsEnumerable()
                .Where(defs => defs.RowState != DataRowState.Deleted)
                .Where(defs => defs["CELLTYPE"].ToString().Trim() == customCell.Trim());

            // With zero or several candidates nothing is selected, e.g. two packages defining the
            // same cell type leave the choice to the user.
            if ( definitions.Count() == 1 )
            {
                SelectDefinition(definitions.First()["PACKAGEFILEPATH"].ToString(), customCell);
            }
        }
    }
}
