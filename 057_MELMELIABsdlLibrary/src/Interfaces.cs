using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.TreeModel;
using MELMELIA.IO;

// The contracts of the BSDL library, written from their implementations in this part
// (BsdlLibrary, BsdlLibraryController, BsdlLibraryConnection, BsdlLibraryFactory,
// BsdlLibraryCreator, BsdlDevices, CustomCellInfo, CustomCellDialogController) and from their
// callers in the application parts.

// Imported by the controllers for their tree models; the tree contracts they use are those of
// MELMELIA.Controls.TreeModel.
namespace MELMELIA.Controls.Trees.Model { }

namespace MELMELIA.BsdlLibrary
{
    /// <summary>An open BSDL library: its devices found by file or by IDCODE.</summary>
    public interface IBsdlLibrary : IDisposable
    {
        /// <summary>The library file.</summary>
        string Path { get; }

        /// <summary>The device stored for a BSDL file, or null.</summary>
        BsdlFile FindFile(string filename);

        /// <summary>The devices whose IDCODE (under their mask) matches, with their BSDL file present.</summary>
        IEnumerable<BsdlFile> MatchIdCode(uint idcode);

        /// <summary>The manufacturer named in the library for an IDCODE, or null when unknown.</summary>
        string GetManufacturer(uint idcode);

        /// <summary>Parses a BSDL file and adds its device to the library (saved at once).</summary>
        void Add(string path);
    }

    /// <summary>Makes libraries over a connection, and new library files.</summary>
    public interface IBsdlLibraryFactory
    {
        IBsdlLibrary Create(string filename, IBsdlLibraryConnection connection);

        IBsdlLibrary Create(string filename, RootIoContext ioContext, IBsdlLibraryConnection connection);

        void CreateNewLibrary(string filename);
    }

    /// <summary>The database connection of a library, with the one transaction it may hold.</summary>
    public interface IBsdlLibraryConnection : IDisposable
    {
        long LastSuccessfulInsertRowId { get; }

        /// <summary>The version stored in the library (null until opened, or when it does not parse).</summary>
        Version LibraryVersion { get; }

        ConnectionState State { get; }

        void Open(string bsdlLibraryPath);

        void Close();

        /// <summary>Gives the adapters' commands this connection (and takes it from earlier adapters).</summary>
        void AttachAdapters(DatabaseAdapters adapters);

        void FreeAdapters();

        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }

    /// <summary>Creates a library file, and fills one from an exported (older) library.</summary>
    public interface IBsdlLibraryCreator : IDisposable
    {
        void CreateNew();

        void ImportFromXml(TextReader reader);

        void InsertData(DataSet data);
    }
}

namespace MELMELIA.BsdlLibrary.Controllers
{
    /// <summary>
    /// The tables of an open library and the edits on them; edits stay pending until
    /// <see cref="SaveLibraryChanges"/> (or are dropped by <see cref="RevertLibraryChanges"/>).
    /// </summary>
    internal interface IBsdlLibraryController : IDisposable
    {
        RootIoContext LibraryIoContext { get; }

        DataTable VersionTable { get; }

        DataTable ManufacturerTable { get; }

        DataTable HierarchyTable { get; }

        DataTable DeviceTable { get; }

        DataTable CustomCellTypesTable { get; }

        DataTable CustomCellTypeDefinitionTable { get; }

        string LibraryPath { get; }

        string GetManufacturerName(uint manId);

        long AddCategory(Category newCategory);

        void EditCategory(Category updatedCategory);

        void RemoveCategory(long CategoryId, bool deleteHousedDevices);

        long GetCategoryIdFromManufacturer(uint manId);

        IEnumerable<DataRow> GetDevicesInCategory(long categoryId);

        long AddDevice(BsdlFile bsdl);

        void RevertAddDevice();

        long NewDeviceId();

        void RemoveDevice(long deviceID);

        void EditDeviceHierarchy(long deviceID, long categoryID);

        BsdlFile GetDeviceFromRecord(DataRow row);

        void AddCustomCellDefinition(string cellType, MelmeliaFile packFile);

        /// <summary>Without a package path, the cell type's first definition goes, whatever its package.</summary>
        void RemoveCustomCellDefinition(string cellType, string packageFilePath = null);

        void RemoveCustomCellSelection(long deviceId, string cellType);

        void SelectCustomCellPackage(MelmeliaFile packFile, long deviceId, string cellType);

        bool SaveLibraryChanges();

        void RevertLibraryChanges();

        long GetSuccessfulInsertRowId();
    }

    /// <summary>The devices of one category, as list view rows.</summary>
    internal interface IBsdlDevices : IListViewModel
    {
        void SetCategory(long categoryId);
    }

    /// <summary>The custom cell types of a device, as trees: one per cell type, a leaf per package defining it.</summary>
    internal interface ICustomCellInfoModel
    {
        /// <summary>False when some cell type has no package selected for the device.</summary>
        bool SelectionsMade { get; }

        IEnumerable<ITreeModel> Retrieve(IEnumerable<string> cellDefs, long deviceId);
    }

    /// <summary>What the custom cell type dialog edits: the packages defining each custom cell type of a device.</summary>
    internal interface ICustomCellDialogController
    {
        ICustomCellInfoModel CustomCellTreeModel { get; }

        string DialogTitle { get; }

        string DevicePath { get; }

        void AddDefinition(string cellDefinition, params string[] packagePaths);

        void RemoveDefinition(string cellDefinition, string packagePath);

        void SelectDefinition(string packagePath, string cellDefinition);
    }
}
