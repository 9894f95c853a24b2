using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary.Controllers
{
    /// <summary>
    /// The BsdlLibraryController acts as an intermediate between a database, within an opened BSDL Library file,
    /// and a series of returned DataTables for the user to view/modify.
    /// The modified DataTable can be used to save edits to the BSDL Library file.
    /// </summary>
    internal class BsdlLibraryController : IBsdlLibraryController
    {
        private bool m_isDisposed;

        private IBsdlLibraryConnection m_libraryConnection;
        private readonly RootIoContext m_ioContext;
        private readonly string m_libraryPath;

        private DatabaseAdapters m_databaseAdapters;

        private DisposeCollection m_disposables = new DisposeCollection();

        internal const string UnknownManufacturer = "Unknown Manufacturer";

        private const int m_topLevelHierarchy = 1;

        /// <summary>
        /// Extracts information from a BSDL Library file into a series of DataTables.
        /// </summary>
        /// <param name="filename">The path to the BSDL Library file</param>
        /// <exception cref="BsdlLibraryException"></exception>
        public BsdlLibraryController(string filename, RootIoContext ioContext, IBsdlLibraryConnection
            libraryConnection)
        {
            m_libraryConnection = libraryConnection;

            m_ioContext = ioContext;
            m_libraryPath = filename;

            try
            {
                //If the library file is not open already, open.
                if (m_libraryConnection.State != ConnectionState.Open)
                {
                    m_libraryConnection.Open(m_libraryPath);
                }

                InitialiseAdaptersAndTables();

                //For each DataTable(VersionTable, ManufacturerTable, HierarchyTable, DeviceTable), run a select query
                //and populate with the data from the BSDL Library file.
                PopulateTables();

                //Start a transaction so changes to the dataset aren't saved until SaveLibraryChanges() is called.
                m_libraryConnection.BeginTransaction();
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        public RootIoContext LibraryIoContext => m_ioContext;

        /// <summary>
        /// Table that holds the version number of the BSDL Library file.
        /// </summary>
        public DataTable VersionTable { get; private set; }

        /// <summary>
        /// Table that holds the names of all manufacturers and their associated manufacturer IDs. 
        /// </summary>
        public DataTable ManufacturerTable { get; private set; }

        /// <summary>
        /// Table that holds the levels of the devices in the hierarchy.
        /// </summary>
        public DataTable HierarchyTable { get; private set; }

        /// <summary>
        /// Table that holds all information about each device.
        /// </summary>
        public DataTable DeviceTable { get; private set; }

        public DataTable CustomCellTypesTable { get; private set; }

        public DataTable CustomCellTypeDefinitionTable { get; private set; }

        /// <summary>
        /// Path to the associated BSDL Library File.
        /// </summary>
        public string LibraryPath => m_libraryPath;

        /// <summary>
        /// Given the Manufacturer Identifier, returns the associated Manufacturer Name.
        /// </summary>
        /// <param name="manId">Manufacturer identifier</param>
        /// <returns>Manufacturer name</returns>
        public string GetManufacturerName(uint manId)
        {
            var manufacturerName = ManufacturerTable.AsEnumerable()
                .Where(mans => mans.Field<int>("Identifier") == manId)
                .Select(mans => mans.Field<string>("Manufacturer"));

            // Returns the first manufacturer whose Identifier matches. If none match,
            // UnknownManufacturer is returned, and GetCategoryIdFromManufacturer checks for that
            // value.
            return manufacturerName.Any() ? manufacturerName.First() : UnknownManufacturer;
        }

        #region Category methods

        public long AddCategory(Category newCategory)
        {
            DataRow newRow;
            long parentId;
            int hierarchyLevel;
            long newId;

            try
            {
                newRow = HierarchyTable.NewRow();

                // A missing parent, or one below 1, falls back to the top level. For example,
                // Parent = 0 becomes Parent = 1 at level 1.
                parentId = (!newCategory.Parent.HasValue || newCategory.Parent.Value < m_topLevelHierarchy ?
                    m_topLevelHierarchy : newCategory.Parent.Value);

                // A child's level is one more than its parent's level. For example, a parent at
                // level 2 gives level 3. Children of the top level get level 1.
                hierarchyLevel = (parentId == m_topLevelHierarchy) ? m_topLevelHierarchy : GetHierarchyLevel(parentId);

                newRow["Comments"] = newCategory.Comments ?? string.Empty;
                newRow["HierarchyLevel"] = hierarchyLevel;
                newRow["HierarchyPosition"] = GetNextPositionInHierarchy(parentId);
                newRow["Name"] = newCategory.Name;
                newRow["Parent"] = parentId;
                newRow["URL"] = newCategory.URL ?? string.Empty;

                HierarchyTable.Rows.Add(newRow);
                // The row is written now, inside the open transaction, so that UpdateIdAfterInsert
                // can give it its generated HierarchyID. The ID is read just below. It only
                // becomes permanent when SaveLibraryChanges commits.
                m_databaseAdapters.HierarchyAdapter.Update(new[] {newRow});

                newId = (long) newRow["HierarchyID"];
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DBConcurrencyException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }

            return newId;
        }

        public void EditCategory(Category updatedCategory)
        {
            IEnumerable<DataRow> foundRow = HierarchyTable.Select("HierarchyID",
                id => id == updatedCategory.Id);

            if (foundRow.Any())
            {
                DataRow rowToEdit = foundRow.First();

                rowToEdit.BeginEdit();

                // A null field on the Category means the stored value is kept, so callers only set
                // the fields they want to change.
                rowToEdit["Comments"] = updatedCategory.Comments ?? rowToEdit["Comments"];
                rowToEdit["HierarchyLevel"] = updatedCategory.HierarchyLevel ?? rowToEdit["HierarchyLevel"];
                rowToEdit["HierarchyPosition"] = updatedCategory.HierarchyPosition ?? rowToEdit["HierarchyPosition"];
                rowToEdit["Name"] = updatedCategory.Name ?? rowToEdit["Name"];
                rowToEdit["Parent"] = updatedCategory.Parent ?? rowToEdit["Parent"];
                rowToEdit["URL"] = updatedCategory.URL ?? rowToEdit["URL"];

                rowToEdit.EndEdit();
            }
            else
            {
                throw new BsdlLibraryException("Edited category not found in datatable, no changes can be made");
            }
        }

        public void RemoveCategory(long CategoryId, bool deleteHousedDevices)
        {
            IEnumerable<DataRow> foundRow = HierarchyTable.Select("HierarchyID",
                id => id == CategoryId);

            if (foundRow.Any())
            {
                // The category with ID 2 is the default category. It cannot be removed, and
                // devices are moved into it when their category is removed without deleting them.
                if ((long) foundRow.First()["HierarchyID"] != 2) //Don't delete default 'Category'
                {
                    // The category is only marked as deleted here. Its child categories are found
                    // by Parent below and handled by calling this method again for each one, so a
                    // whole subtree is removed the same way.
                    foundRow.First().Delete();

                    IEnumerable<DataRow> foundDevice = DeviceTable.Select("CategoryID",
                        id => id == CategoryId);

                    if (foundDevice.Any())
                    {
                        if (deleteHousedDevices)
                        {
                            foreach (DataRow device in foundDevice)
                            {
                                FindAndRemoveCustomCellTypes((long) device["DeviceID"]);
                                device.Delete();
                            }
                        }
                        else
                        {
                            foreach (DataRow device in foundDevice)
                            {
                                device.BeginEdit();
                                // The value is written as a long to match the Int64 type that
                                // CategoryID is read as elsewhere.
                                device["CategoryID"] = 2L;
                                device.EndEdit();
                            }
                        }
                    }

                    IEnumerable<DataRow> foundCategory = HierarchyTable.Select("Parent",
                        id => id == CategoryId);

                    if (foundCategory.Any())
                    {
                        foreach (DataRow childCategory in foundCategory)
                        {
                            // Each child is removed with the same deleteHousedDevices choice, so
                            // devices across the whole subtree are either deleted or moved to the
                            // default category.
                            RemoveCategory((long) childCategory["HierarchyID"], deleteHousedDevices);
                        }
                    }
                }
                else
                {
                    throw new BsdlLibraryException("'Default' category cannot be deleted.");
                }
            }
            else
            {
                throw new BsdlLibraryException("Category not in DataTable therefore can't be deleted.");
            }
        }

        /// <summary>
        /// Retrieve the category that is directly below the Top level, with a name that matches the provided manufacturer.
        /// </summary>
        /// <param name="manId"></param>
        /// <returns></returns>
        public long GetCategoryIdFromManufacturer(uint manId)
        {
            string manName = GetManufacturerName(manId);
            if (manName == UnknownManufacturer)
            {
                // Devices from manufacturers not in the table always go to the default category,
                // ID 2.
                return 2; // Default 'Category'
            }

            // Names are compared with the spaces trimmed from both ends. The first category with a
            // matching name is used, at any level in the tree.
            IEnumerable<DataRow> foundRow = HierarchyTable.Select("Name", mn => mn.Trim() == manName.Trim());

            if (foundRow.Any())
            {
                return (long) foundRow.First()["HierarchyID"];
            }

            Category newCategory = new Category
            {
                Name = manName,
                Parent = m_topLevelHierarchy
            };

            // The new category is created directly under the top level. The call below then finds
            // it by name. The code has no other way for the call to end, so it needs that lookup
            // to succeed.
            AddCategory(newCategory);

            return GetCategoryIdFromManufacturer(manId);
        }

        public IEnumerable<DataRow> GetDevicesInCategory(long categoryId)
        {
            return DeviceTable.AsEnumerable()
                .Where(devices => devices.RowState != DataRowState.Deleted)
                .Where(devices => devices.Field<long>("CategoryID") == categoryId);
        }

        #endregion

        #region Device and Custom Cell Package Methods

        public long AddDevice(BsdlFile bsdl)
        {
            string filename = bsdl.File.FileName;

            if (!PathUtils.IsPathValid(filename))
            {
                throw new BsdlLibraryException($"Invalid filename: '{filename}'");
            }

            string fullPath = bsdl.File.GetAbsolutePath();

            string relPath = PathUtils.MakeRelative(m_libraryPath, fullPath);

            // Does the device file path exist in the BSDL Library already?
            bool deviceExists = DeviceTable.SelectPath("Path", fullPath).Any();

            if (deviceExists)
            {
                throw new BsdlDeviceExistsException($"Device: {fullPath} already in BSDL Library");
            }

            // This can add a new category row for the manufacturer before the device is inserted.
            long categoryId = GetCategoryIdFromManufacturer(bsdl.Manufacturer);

            try
            {
                DataRow newRow = DeviceTable.NewRow();

                newRow["CategoryID"] = categoryId;
                newRow["DeviceType"] = bsdl.DeviceType;
                newRow["IDCode"] = bsdl.Id;
                newRow["Manufacturer"] = GetManufacturerName(bsdl.Manufacturer);
                newRow["Mask"] = bsdl.Mask;
                newRow["NoPins"] = bsdl.NoOfPins;
                newRow["Path"] = fullPath;
                newRow["RelativePath"] = relPath;
                newRow["RevisionNumber"] = bsdl.RevisionNumber;

                DeviceTable.Rows.Add(newRow);
                // The device row is inserted straight away inside the transaction so its generated
                // DeviceID can be returned. The write only becomes permanent when
                // SaveLibraryChanges commits.
                m_databaseAdapters.DeviceAdapter.Update(new[] {newRow});

                long newId = (long) newRow["DeviceID"];

                return newId;
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        public void RevertAddDevice()
        {
            // The newest device is taken to be the one with the highest DeviceID. This throws if
            // the device table is empty.
            long newDeviceId = NewDeviceId();

            // Get device
            DataRow deviceRecord = DeviceTable.Rows.Find(newDeviceId);

            // The device is marked as deleted first, so the adapter update below writes a delete
            // for it.
            RemoveDevice(newDeviceId);

            // The row must be found before RemoveDevice, because Find cannot return a row once it
            // is deleted.
            m_databaseAdapters.DeviceAdapter.Update(new[] {deviceRecord});
        }

        public long NewDeviceId()
        {
            // Deleted rows are filtered out here. The ordering is by DeviceID, highest first.
            return
                (from devices in DeviceTable.AsEnumerable()
                        .Where(devices => devices.RowState != DataRowState.Deleted)
                        .OrderByDescending(devices => devices.Field<long>("DeviceID"))
                    select devices.Field<long>("DeviceID")
                ).First();
        }

        /// <summary>
        /// Deletes a device from the database.
        /// </summary>
        /// <param name="deviceID">DeviceID</param>
        public void RemoveDevice(long deviceID)
        {
            IEnumerable<DataRow> row = DeviceTable.Select("DeviceID", id => id == deviceID);

            if (row.Any())
            {
                row.First().Delete();
                FindAndRemoveCustomCellTypes(deviceID);
            }
            else
            {
                throw new BsdlLibraryException("BSDL Delete Error: Selected BSDL file not in Library");
            }
        }

        /// <summary>
        /// Modifies the database entry that relates to the BSDL file with the provided deviceId, replacing the
        /// existing categoryId with the new categoryId.
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="categoryID"></param>
        public void EditDeviceHierarchy(long deviceID, long categoryID)
        {
            IEnumerable<DataRow> foundRow = DeviceTable.Select(row => row.Field<long>("DeviceID") == deviceID);

            if (foundRow.Any())
            {
                DataRow rowToEdit = foundRow.First();
                rowToEdit.BeginEdit();

                rowToEdit["CategoryID"] = categoryID;

                rowToEdit.EndEdit();
            }
            else
            {
                throw new BsdlLibraryException("Device record not found in datatable, unable to complete operation.");
            }
        }

        /// <summary>
        /// Returns a BsdlFile providing information for the device that's relates to the
        /// entry in the database referenced by the DataRow provided.
        /// The DataRow properties that can be edited are:
        ///     1. CategoryId - to do so Save() must be called after changes have been made.
        /// Other properties are determined from parsing the BSDL file that the Path variable links to.
        /// </summary>
        /// <returns>Information about the device that's been selected.</returns>
        public BsdlFile GetDeviceFromRecord(DataRow row)
        {
            return BsdlFile.GetDeviceFromRecord(row, m_ioContext);
        }

        /// <summary>
        /// Adds a Custom Cell Type, and the Package Reference.
        /// </summary>
        /// <param name="cellType"></param>
        /// <param name="packFile"></param>
        public void AddCustomCellDefinition(string cellType, MelmeliaFile packFile)
        {
            // A null FilePath means the file name alone is stored as the package path. The same
            // rule is used in SelectCustomCellPackage.
            string packageFilePath = packFile.FilePath == null ? packFile.FileName :
                Path.Combine(packFile.FilePath, packFile.FileName);

            // Does the cell type exist in the table, with the relevant package path?
            IEnumerable<DataRow> foundRow = CustomCellTypeDefinitionTable.Select("CellType", ct => ct.Trim() == cellType);

            foreach (DataRow customCell in foundRow)
            {
                if (PathUtils.PathsEqual(customCell.Field<string>("PackagePath"), packageFilePath))
                {
                    throw new BsdlLibraryException($"Package file: {packageFilePath} already exists in Library");
                }
            }
            
            try
            {
                DataRow newRow = CustomCellTypeDefinitionTable.NewRow();
                newRow["CellType"] = cellType;
                newRow["PackagePath"] = packageFilePath;

                CustomCellTypeDefinitionTable.Rows.Add(newRow);
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        /// <summary>
        /// Removes a Custom Cell type definition, and also the package we need to parse - which will remove
        /// the cell definitions contained.
        /// </summary>
        /// <param name="cellType"></param>
        /// <param name="packageFilePath">Sometimes we need to override what we remove based on path</param>
        public void RemoveCustomCellDefinition(string cellType, string packageFilePath = null)
        {
            try
            {
                var ccfToDelete =
                    (from ccf in CustomCellTypeDefinitionTable.AsEnumerable()
                            .Where(defs => defs.RowState != DataRowState.Deleted)
                            .Where(defs => defs.Field<string>("CellType").Trim() == cellType)
                            .Where(defs => packageFilePath == null || PathUtils.PathsEqual(defs.Field<string>("PackagePath"), packageFilePath))
                        select ccf).FirstOrDefault();

                ccfToDelete?.Delete();
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        /// <summary>
        /// Remove a selection between a custom package and a device - for one cell type
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="cellType"></param>
        public void RemoveCustomCellSelection(long deviceId, string cellType)
        {
            var selectedPackages =
                from selPack in CustomCellTypesTable.AsEnumerable()
                    .Where(selPack => selPack.RowState != DataRowState.Deleted)
                    .Where(selPack => selPack.Field<string>("CellType").Trim() == cellType)
                    .Where(selPack => selPack.Field<long>("DeviceID") == deviceId)
                select selPack;

            if (selectedPackages.Any())
            {
                selectedPackages.First().Delete();
            }
        }

        /// <summary>
        /// Select a Custom Cell Package to use - this removes existing packages.
        /// </summary>
        /// <param name="packFile"></param>
        /// <param name="deviceId"></param>
        /// <param name="cellType"></param>
        public void SelectCustomCellPackage(MelmeliaFile packFile, long deviceId, string cellType)
        {
            // Does the package-device association already exist in the table?
            var currentPackages =
                from selPack in CustomCellTypesTable.AsEnumerable()
                    .Where(selPack => selPack.RowState != DataRowState.Deleted)
                    .Where(selPack => selPack.Field<string>("CellType").Trim() == cellType)
                    .Where(selPack => selPack.Field<long>("DeviceID") == deviceId)
                select selPack;

            // Path may be absolute or relative - also includes filename part
            string packageFilePath = packFile.FilePath == null ? packFile.FileName :
                Path.Combine(packFile.FilePath, packFile.FileName);

            // Each device has at most one package per cell type. Any existing association is
            // marked as deleted before the new row is added.
            if (currentPackages.Count() != 0)
            {
                currentPackages.First().Delete();
            }

            try
            {
                DataRow newRow = CustomCellTypesTable.NewRow();

                newRow["DeviceID"] = deviceId;
                newRow["PackagePath"] = packageFilePath;
                newRow["CellType"] = cellType;

                CustomCellTypesTable.Rows.Add(newRow);
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        #endregion

        /// <summary>
        /// Updates the BSDL Library file and commits changes.
        /// </summary>
        /// <returns>True/False dependent on success.</returns>
        public bool SaveLibraryChanges()
        {
            try
            {
                // Hierarchy rows are written before device rows and devices before custom cell
                // rows, so a category or device exists before the rows that point to it. The
                // commit only runs after every table has been written. A failure leaves the
                // transaction open and uncommitted.
                m_databaseAdapters.VersionAdapter.Update(VersionTable);
                m_databaseAdapters.ManufacturerAdapter.Update(ManufacturerTable);
                m_databaseAdapters.HierarchyAdapter.Update(HierarchyTable);
                m_databaseAdapters.DeviceAdapter.Update(DeviceTable);
                m_databaseAdapters.CustomCellTypesAdapter.Update(CustomCellTypesTable);
                m_databaseAdapters.CustomCellTypeDefinitionsAdapter.Update(CustomCellTypeDefinitionTable);

                m_libraryConnection.CommitTransaction();

                return true;
            }
            catch (DataException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DbException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
            catch (DBConcurrencyException e)
            {
                throw new BsdlLibraryException(e.Message, e);
            }
        }

        /// <summary>
        /// Throw away all changes made and reset the datatables.
        /// </summary>
        public void RevertLibraryChanges()
        {
            // The rollback comes first, so the Fill calls below read the state as it was before
            // this transaction.
            m_libraryConnection.RollbackTransaction();

            ManufacturerTable.RejectChanges();
            VersionTable.RejectChanges();
            CustomCellTypesTable.RejectChanges();
            CustomCellTypeDefinitionTable.RejectChanges();

            // Devices and categories are cleared and read back from the file, not rejected.
            // AddDevice and AddCategory write their rows to the database at once, so the rollback
            // changes the stored rows as well as the pending ones.
            DeviceTable.Clear();
            HierarchyTable.Clear();

            m_databaseAdapters.DeviceAdapter.Fill(DeviceTable);
            m_databaseAdapters.HierarchyAdapter.Fill(HierarchyTable);

            // Fill runs again just above, so the null allowance on the ID columns is set again
            // here, as PopulateTables does.
            HierarchyTable.Columns["HierarchyID"].AllowDBNull = true;
            DeviceTable.Columns["DeviceID"].AllowDBNull = true;

            // A new transaction is opened straight away, so later edits stay pending in the same
            // way as after construction.
            m_libraryConnection.BeginTransaction();
        }

        public long GetSuccessfulInsertRowId()
        {
            return m_libraryConnection.LastSuccessfulInsertRowId;
        }
        
        private int GetHierarchyLevel(long parent)
        {
            int parentHierarchyLevel = (from cats in HierarchyTable.AsEnumerable()
                    .Where(cats => cats.RowState != DataRowState.Deleted)
                    .Where(cats => (long)cats["HierarchyID"] == parent)
                                        select (int)cats["HierarchyLevel"]).First();

            return ++parentHierarchyLevel;
        }

        private int GetNextPositionInHierarchy(long parent)
        {
            int hierarchyPosition = (
                from cats in HierarchyTable.AsEnumerable()
                        .Where(cats => cats.RowState != DataRowState.Deleted)
                        .Where(cats => (long) cats["Parent"] == parent)
                        .OrderByDescending(cats => (int) cats["HierarchyPosition"])
                select (int) cats["HierarchyPosition"]

            ).FirstOrDefault();

            // A parent with no live children gives FirstOrDefault = 0, so numbering starts at 1.
            // Otherwise the position is one past the highest. For example, positions 1, 2 and 4
            // give 5.
            if (hierarchyPosition != 0)
            {
                hierarchyPosition++;
            }
            else
            {
                hierarchyPosition = 1;
            }

            return hierarchyPosition;

        }

        private void PopulateTables()
        {
            VersionTable.Clear();
            ManufacturerTable.Clear();
            HierarchyTable.Clear();
            DeviceTable.Clear();
            CustomCellTypeDefinitionTable.Clear();
            CustomCellTypesTable.Clear();

            m_databaseAdapters.VersionAdapter.Fill(VersionTable);
            m_databaseAdapters.ManufacturerAdapter.Fill(ManufacturerTable);

            m_databaseAdapters.HierarchyAdapter.Fill(HierarchyTable);
            m_databaseAdapters.DeviceAdapter.Fill(DeviceTable);

            m_databaseAdapters.CustomCellTypesAdapter.Fill(CustomCellTypesTable);
            m_databaseAdapters.CustomCellTypeDefinitionsAdapter.Fill(CustomCellTypeDefinitionTable);

            // Lets new hierarchy rows sit in the table with no ID until the adapter inserts them
            // and UpdateIdAfterInsert fills the key in. This must come after Fill, because Fill
            // can set the column's constraints from the schema it reads.
            HierarchyTable.Columns["HierarchyID"].AllowDBNull = true;
            DeviceTable.Columns["DeviceID"].AllowDBNull = true;
        }

        private void InitialiseAdaptersAndTables()
        {
            // The adapters are released from the connection, and the old adapters and tables are
            // disposed, before new ones are made. This lets the method run again on the same
            // connection.
            m_libraryConnection.FreeAdapters();

            m_disposables.Dispose();
            m_disposables = new DisposeCollection();

            m_databaseAdapters = new DatabaseAdapters();
            // The handlers must be bound before any adapter Update runs. Otherwise inserted rows
            // would never get their generated ID.
            BindEventHandlersToAdapters();
            m_disposables.Add(m_databaseAdapters);

            m_libraryConnection.AttachAdapters(m_databaseAdapters);

            m_disposables.Add(VersionTable = new DataTable());
            m_disposables.Add(ManufacturerTable = new DataTable());
            m_disposables.Add(HierarchyTable = new DataTable());
            // The device table ignores case and uses the invariant culture, which affects the
            // duplicate path check in AddDevice.
            m_disposables.Add(DeviceTable = new DataTable
            {
                CaseSensitive = false,
                Locale = CultureInfo.InvariantCulture
            });
            m_disposables.Add(CustomCellTypesTable = new DataTable());
            m_disposables.Add(CustomCellTypeDefinitionTable = new DataTable());
        }


        /// <summary>
        /// Remove the custom cell types, and also remove the associations.
        /// </summary>
        /// <param name="deviceId"></param>
        private void FindAndRemoveCustomCellTypes(long deviceId)
        {
            IEnumerable<DataRow> foundRows = CustomCellTypesTable.Select("DeviceID",
                id => id == deviceId);

            foreach (DataRow dr in foundRows)
            {
                dr.Delete();
            }
        }

        private void BindEventHandlersToAdapters()
        {
            m_databaseAdapters.DeviceAdapter.RowUpdated += UpdateIdAfterInsert;
            m_databaseAdapters.HierarchyAdapter.RowUpdated += UpdateIdAfterInsert;
        }

        /// <summary>
        /// When inserting a row and the primary key is auto-generated, we want to update the record with the generated
        /// value, this requires an uncommitted transaction and reference to one - therefore the event is handled here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="rue"></param>
        private void UpdateIdAfterInsert(object sender, RowUpdatedEventArgs rue)
        {
            // Fires for every row the device and hierarchy adapters write. Only inserts whose key
            // column is still DBNull get the key, so rows that already carry an ID are left alone.
            if (rue.StatementType == StatementType.Insert && rue.Row.Table.PrimaryKey.Any() &&
                rue.Row[rue.Row.Table.PrimaryKey[0].ColumnName] == DBNull.Value)
            {
                // Reads the last insert row ID from the library connection. This relies on the
                // adapter raising RowUpdated straight after each row's insert, before another
                // insert runs on that connection.
                rue.Row[rue.Row.Table.PrimaryKey[0].ColumnName] = m_libraryConnection.LastSuccessfulInsertRowId;
            }
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the adapters and tables and closes the BSDL Library file.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The cleanup runs once, and only when called from Dispose(). After that the flag
            // stops a second disposal from freeing the adapters or closing the connection again.
            if (!m_isDisposed & disposing)
            {
                m_libraryConnection.FreeAdapters();
                m_disposables.Dispose();
                
                m_libraryConnection.Close();
            }

            m_isDisposed = true;
        }
        #endregion
    }
}
