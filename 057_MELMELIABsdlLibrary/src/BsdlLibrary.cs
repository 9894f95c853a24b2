/*
 * Serves device lookups and additions for a library held behind a controller. Rows from the
 * controller's device table become BsdlFile objects, and their custom cells are found by joining
 * the two custom cell tables on PackagePath. FindFile matches the Path column. MatchIdCode matches
 * ID codes under each row's mask. GetManufacturer turns the manufacturer bits into a name. Add
 * parses a BSDL file, stores it and saves straight away. Disposing the library disposes the
 * controller it was given.
 */
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.Common;
using MELMELIA.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace MELMELIA.BsdlLibrary
{
    internal class BsdlLibrary : IBsdlLibrary, IDisposable
    {
        private bool m_isDisposed = false;

        public BsdlLibrary(IBsdlLibraryController controller)
        {
            InnerController = controller;
        }

        #region IBsdlLibrary

        public string Path => InnerController.LibraryPath;

        /// <summary>
        /// Searches through the devices stored in the library using the filename
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public BsdlFile FindFile(string filename)
        {
            // Only the first row whose Path matches is used; a missing match gives null rather
            // than an exception.
            var row = InnerController.DeviceTable.SelectPath("Path", filename).FirstOrDefault();
            if (row == null)
            {
                return null;
            }

            return CreateBsdlFile(row);
        }

        /// <summary>
        /// Returns all BsdlFiles matching the supplied idCode
        /// </summary>
        /// <param name="idcode"></param>
        /// <returns></returns>
        public IEnumerable<BsdlFile> MatchIdCode(uint idcode)
        {
            // A zero idcode returns only rows whose stored code is also zero. Masking a zero input
            // would otherwise match every row whose masked code is zero.
            if (idcode == 0)
            {
                foreach (DataRow row in InnerController.DeviceTable.Select<uint>("IDCode", id => id == 0))
                {
                    yield return CreateBsdlFile(row);
                }
            }
            else
            {
                foreach (DataRow row in InnerController.DeviceTable.Select<uint>("IDCode", id => id != 0))
                {
                    UInt32 mask = row.Field<UInt32>("Mask");
                    // Compares only the bits set in the row's mask. For example, mask 0x0FFFFFFF
                    // and stored 0x1234ABCD match input 0x5234ABCD, because both mask to
                    // 0x0234ABCD and the top four bits (the field RevisionFromId reads) are
                    // ignored.
                    if ((row.Field<UInt32>("IDCode") & mask) == (idcode & mask))
                    {
                        // The record is built here only to check that its BSDL file exists on
                        // disk. Matching rows whose file is missing are skipped, and the returned
                        // object is built again by CreateBsdlFile.
                        BsdlFile device = InnerController.GetDeviceFromRecord(row);
                        if (File.Exists(device.File.GetAbsolutePath()))
                        {
                            yield return CreateBsdlFile(row);
                        }
                    }
                }
            }
        }

        public string GetManufacturer(uint idcode)
        {
            var idCodePart = BsdlFile.ManufacturerFromId(idcode);
            var manufacturer = InnerController.GetManufacturerName(idCodePart);
            // These two names from the controller count as no manufacturer, so callers get null
            // instead of the name.
            if (manufacturer == "Unknown Manufacturer" ||
                manufacturer == "Illegal")
            {
                return null;
            }
            return manufacturer;
        }

        /// <summary>
        /// Parses BSDL File and adds it to the database.
        /// </summary>
        /// <param name="path">BSDL File to add to the datbase.</param>
        public void Add(string path)
        {
            RootIoContext rootIoContext = InnerController.LibraryIoContext;
            // Relativise runs before CreateFile, so the file object is built from the
            // library-relative form of the path.
            path = rootIoContext.Relativise(path);
            // Passing null for the package files makes CreatePackageList return an empty list.
            // GetDeviceFromFile throws on a missing file or on parse errors, so in those cases
            // nothing is added.
            BsdlFile device = BsdlFile.GetDeviceFromFile(rootIoContext.CreateFile(path, MelmeliaFileType.Bsdl), null);
            InnerController.AddDevice(device);
            // Each call saves straight away, so every Add leads to its own save.
            InnerController.SaveLibraryChanges();
        }

        #endregion IBsdlLibrary

        public IBsdlLibraryController InnerController { get; }

        private BsdlFile CreateBsdlFile(DataRow row)
        {
            BsdlFile bsdlFile = InnerController.GetDeviceFromRecord(row);

            // Joins each cell type definition to custom cell type rows that share its PackagePath.
            // It keeps only definitions whose joined row's DeviceID equals this device row's
            // DeviceID.
            var customCellsForDevice = InnerController.CustomCellTypeDefinitionTable.AsEnumerable().Join(
                    InnerController.CustomCellTypesTable.AsEnumerable(),
                    cellType => cellType.Field<string>("PackagePath"),
                    package => package.Field<string>("PackagePath"),
                    (cellType, package) => new { cellType, package })
                .Where(c => GetCustomCellTypeDeviceId(c.package) == row.Field<long>("DeviceID"))
                .Select(c => c.cellType);

            RootIoContext libraryIoContext = InnerController.LibraryIoContext;
            foreach (var customCellDefinition in customCellsForDevice)
            {
                // Cell type names are trimmed, and each package file is created through the
                // library's IO context as a package file.
                CustomCell customCell = new CustomCell(customCellDefinition.Field<string>("CellType").Trim())
                {
                    PackageFile = libraryIoContext.CreateFile(customCellDefinition.Field<string>("PackagePath"),
                        MelmeliaFileType.Package),
                };
                bsdlFile.CustomCells.Add(customCell);
            }

            return bsdlFile;
        }

        private long GetCustomCellTypeDeviceId(DataRow package)
        {
            // Unboxes the raw column value as long, so the DeviceID column must hold a 64-bit
            // integer. Any other boxed type throws InvalidCastException.
            return (long)package["DeviceID"];
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Any unmanaged or managed resources should be relased in here.
        /// </summary>
        /// <param name="disposing">If true this method has been called by user code otherwise it was 
        /// called by GC.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The controller is disposed only on the first call with disposing true. The flag is
            // set either way, so later calls do nothing.
            if (!m_isDisposed & disposing)
            {
                InnerController.Dispose();
            }
            m_isDisposed = true;
        }
        #endregion
    }
}
