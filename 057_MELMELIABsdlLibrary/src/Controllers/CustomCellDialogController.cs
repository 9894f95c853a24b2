/*
 * Drives the custom cell dialog for one device: adding and removing package files that define a
 * cell type, and recording which package the device uses for each type. Changes go to the library
 * controller. After each add or remove the cell type is checked again, so a type left with exactly
 * one definition gets that package selected for the device. The same check runs for every
 * requested cell type at the end of either constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Trees.Model;
using MELMELIA.Controls.TreeModel;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary.Controllers
{
    class CustomCellDialogController : ICustomCellDialogController
    {
        private readonly IBsdlLibraryController m_libraryController;

        private readonly MelmeliaFile m_deviceBsdlFile;

        private readonly long m_deviceId;

        private readonly IEnumerable<string> m_cellTypes;

        /// <summary>
        /// Looks up the device row by DeviceID, where First throws InvalidOperationException if no
        /// row matches; the BSDL file, title and path all come from that row.
        /// </summary>
        public CustomCellDialogController(IBsdlLibraryController libraryController, long deviceId, IEnumerable<string> cellTypes)
        {
            m_libraryController = libraryController;
            m_deviceId = deviceId;

            m_cellTypes = cellTypes;

            string deviceBsdlPath = m_libraryController.DeviceTable.Select<long>("DeviceID", id => id == deviceId).First()["Path"].ToString();
            m_deviceBsdlFile = m_libraryController.LibraryIoContext.CreateFile(deviceBsdlPath, MelmeliaFileType.Bsdl);

            CustomCellTreeModel = new CustomCellInfo(libraryController);

            var deviceRow = m_libraryController.DeviceTable.Select<long>("DeviceID", id => id == m_deviceId).First();

            DialogTitle = "Custom Cell Information for " + (string) deviceRow["DeviceType"];
            DevicePath = (string)deviceRow["Path"];

            SelectRemainingDefinitions();
        }

        /// <summary>
        /// Takes the model and BSDL file from the caller and reads no device row, so DialogTitle
        /// and DevicePath stay null.
        /// </summary>
        public CustomCellDialogController(IBsdlLibraryController libraryController, ICustomCellInfoModel cellModel, long deviceId, MelmeliaFile bsdlFile, IEnumerable<string> cellTypes)
        {
            m_libraryController = libraryController;
            m_deviceId = deviceId;
            m_deviceBsdlFile = bsdlFile;
            CustomCellTreeModel = cellModel;
            m_cellTypes = cellTypes;

            SelectRemainingDefinitions();
        }

        public string DialogTitle { get; private set; }

        public string DevicePath { get; private set; }

        public ICustomCellInfoModel CustomCellTreeModel { get; private set; }

        /// <summary>
        /// Each path is tried on its own. A BsdlLibraryException for one path is collected and the
        /// rest still run, then all messages are thrown together, one per line. Any other exception
        /// stops the loop at once. GetDeviceFromFile runs before each add, and its result is
        /// discarded.
        /// </summary>
        public void AddDefinition(string cellDefinition, params string[] packagePaths)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string packagePath in packagePaths)
            {
                try
                {
                    MelmeliaFile file = GetPackageFile(packagePath);

                    BsdlFile.GetDeviceFromFile(m_deviceBsdlFile, file);
                    m_libraryController.AddCustomCellDefinition(cellDefinition, file);
                }
                catch (BsdlLibraryException forAll)
                {
                    sb.AppendLine(forAll.Message);
                }

                // Runs even when the add failed, so a cell type that has a single definition still
                // gets it selected.
                SelectRemainingDefinition(cellDefinition);
            }

            if (sb.Length > 0)
                throw new BsdlLibraryException(sb.ToString());
        }

        /// <summary>
        /// The path must exist on disk. The definition and this device's selection for the cell
        /// type are both removed, then the selection is remade if exactly one definition is left.
        /// </summary>
        public void RemoveDefinition(string cellDefinition, string packagePath)
        {
            if (File.Exists(packagePath))
            {
                m_libraryController.RemoveCustomCellDefinition(cellDefinition, packagePath);
                m_libraryController.RemoveCustomCellSelection(m_deviceId, cellDefinition);

                SelectRemainingDefinition(cellDefinition);
            }
            else
                throw new BsdlLibraryException("Can't remove selection: no file selected.");
        }

        /// <summary>
        /// Throws PackageFileNotFoundException when the file is missing; the constructors reach
        /// this through SelectRemainingDefinition, so a sole definition whose file is gone makes
        /// construction throw.
        /// </summary>
        public void SelectDefinition(string packagePath, string cellDefinition)
        {
            if (File.Exists(packagePath))
                m_libraryController.SelectCustomCellPackage(GetPackageFile(packagePath), m_deviceId, cellDefinition);
            else
                throw new PackageFileNotFoundException("Can't submit selection: no file selected.");
        }

        /// <summary>
        /// Splits e.g. C:\pkgs\a.pkg into directory C:\pkgs and name a.pkg.
        /// </summary>
        private MelmeliaFile GetPackageFile(string packageFilePath)
        {
            string dir = Path.GetDirectoryName(packageFilePath);
            string name = Path.GetFileName(packageFilePath);
            return new MelmeliaFile(name, dir, MelmeliaFileType.BoardTestPackage, m_libraryController.LibraryIoContext);
        }

        private void SelectRemainingDefinitions()
        {
            foreach (string cellType in m_cellTypes)
                SelectRemainingDefinition(cellType);
        }

        /// <summary>
        /// Counts non-deleted definition rows whose trimmed CellType equals the trimmed name. Only
        /// a count of exactly one triggers a selection; zero, or two or more, select nothing.
        /// </summary>
        private void SelectRemainingDefinition(string customCell)
        {                        
            var definitions = m_libraryController.CustomCellTypeDefinitionTable.AsEnumerable()
                                                .Where(defs => defs.RowState != DataRowState.Deleted)
                                                .Where(defs => defs["CellType"].ToString().Trim() == customCell.Trim());
            
            if (definitions.Count() == 1)
                SelectDefinition(definitions.First()["PackagePath"].ToString(), customCell);
        }
    }
}
