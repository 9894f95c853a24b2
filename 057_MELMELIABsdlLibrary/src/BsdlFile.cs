using MELMELIA.Bsdl;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace MELMELIA.BsdlLibrary
{
    /// <summary>
    /// Represents an individual device in the library
    /// </summary>
    public class BsdlFile : IEquatable<BsdlFile>
    {
        /// <summary>
        /// Device type as read from the BSDL File.
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// Id for the device as defined in the BSDL file.
        /// </summary>
        public UInt32 Id { get; set; }

        /// <summary>
        /// Mask for manufacturer Id as defined in the BSDL file.
        /// </summary>
        public UInt32 Mask { get; set; }

        /// <summary>
        /// 11 bit ID for the device manufacturer.
        /// </summary>
        public UInt32 Manufacturer { get; set; }

        /// <summary>
        /// Total number of pins in the device.
        /// </summary>
        public int NoOfPins { get; set; }

        /// <summary>
        /// Full path to the BSDL file.
        /// </summary>
        public MelmeliaFile File { get; set; }

        /// <summary>
        /// Revision number of the device.
        /// </summary>
        public UInt32 RevisionNumber { get; set; }

        /// <summary>
        /// List of Custom Cells used by the device.
        /// </summary>
        public List<CustomCell> CustomCells { get; set; }

        /// <summary>
        /// List of Packages for custom Cells used by the device
        /// </summary>
        public IEnumerable<string> Packages
        {
            // Each cell's PackageFile must be set, or this throws; cells built from a parsed file
            // get only a name, so this is safe only for devices read from the database.
            get { return CustomCells.Select(c => c.PackageFile.ProjectFileName).Distinct(StringComparer.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Warnings generated during parsing of BSDL file.
        /// </summary>
        public IEnumerable<Warning> ParseWarning { get; private set; }

        /// <summary>
        /// List of cell types missing in the BSDL file, but specified as custom cell types in the library.
        /// </summary>
        public IEnumerable<string> MissingCellTypes { get; private set; }
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BsdlFile()
        {
            // Never null after construction, so Add on CustomCells is safe for every instance
            // built here.
            CustomCells = new List<CustomCell>();
        }

        /// <summary>
        /// Read deivce information from a BSDL file.
        /// </summary>
        /// <param name="bsdlFile"></param>
        /// <param name="packageFiles"></param>
        /// <returns></returns>
        /// <exception cref="BsdlParseException">Failed to fully parse/verify BSDL File</exception>
        /// <exception cref="BsdlLibraryException"><see cref="IEnumerable{String}">packageFiles</see> Contains an invalid path, or one or more files do not exist</exception>
        /// <exception cref="BsdlFileNotFoundException">File does not exist</exception>
        public static BsdlFile GetDeviceFromFile(MelmeliaFile bsdlFile, params MelmeliaFile[] packageFiles)
        {
            // An empty path and a missing file are both reported as BsdlFileNotFoundException, so
            // callers can handle one type.
            string filePath = bsdlFile.GetAbsolutePath();
            if (String.IsNullOrEmpty(filePath))
            {
                throw new BsdlFileNotFoundException("BSDL file not specified for one or more devices");
            }
            if (!System.IO.File.Exists(filePath))
            {
                throw new BsdlFileNotFoundException(String.Format("BSDL File: {0} does not exist.", filePath));
            }

            // Non-strict parsing that always returns data lets warnings pass while errors still
            // fail the load below.
            BsdlParser parser =
                new BsdlParser(filePath)
                {
                    Strict = false,
                    AlwaysReturnData = true,
                    CreateMissingPins = MissingPinsMode.Full,
                    Packages = CreatePackageList(packageFiles)
                };

            // The component is only a container for the parser output; its name is never stored.
            NCComponent component = new NCComponent("dummy");
            parser.Parse(component);

            // Any parser error rejects the whole file; warnings alone are kept in ParseWarning.
            if (!parser.Errors.Any())
            {
                BsdlFile deviceData =
                    new BsdlFile
                    {
                        DeviceType = component.Bsdl.Type,
                        Id = component.Bsdl.IdCode.Value,
                        Mask = component.Bsdl.IdCode.Mask,
                        Manufacturer = ManufacturerFromId(component.Bsdl.IdCode.Value),
                        NoOfPins = component.Pins.Count(),
                        File = bsdlFile,
                        RevisionNumber = RevisionFromId(component.Bsdl.IdCode.Value),
                        ParseWarning = parser.Warnings,
                    };

                // Only cell names come from the file; PackageFile stays unset here.
                foreach (var customCellKey in component.Bsdl.UserCellTypes.Keys)
                {
                    NCCellType customCellType = component.Bsdl.UserCellTypes[customCellKey];
                    deviceData.CustomCells.Add(new CustomCell(customCellType.Name));
                }

                // Copied into a new list so the result does not depend on the parser's collection.
                deviceData.MissingCellTypes = new List<string>(parser.MissingCellTypes);

                return deviceData;
            }
            else
            {
                // All error messages are joined, one per line, into a single exception message.
                StringBuilder errors = new StringBuilder();
                foreach (var error in parser.Errors)
                {
                    errors.AppendLine(error.FullMessage);
                }
                throw new BsdlParseException(String.Format("BSDL Parse Error: {0}", errors));
            }
        }

        /// <summary>
        /// A null array yields an empty list; a missing or invalid package file throws and aborts
        /// the whole load.
        /// </summary>
        private static List<Package> CreatePackageList(MelmeliaFile[] packageFiles)
        {
            // If there are no packages, return an empty list.
            if (packageFiles == null)
            {
                return new List<Package>(0);
            }

            // ToList forces evaluation now, so package errors surface before parsing starts.
            return packageFiles.Select(
                f =>
                {
                    string absPath = f.GetAbsolutePath();
                    if (System.IO.File.Exists(absPath))
                    {
                        if (f.IsValid)
                        {
                            return new Package(absPath);
                        }

                        throw new BsdlLibraryException("Package File: " + absPath + " is not a valid package file");
                    }

                    throw new BsdlLibraryException("Package File: " + absPath + " does not exist.");
                }
            ).ToList();
        }

        /// <summary>
        /// Manufacturer and revision are derived from IDCode rather than read from columns, so they
        /// always agree with it.
        /// </summary>
        internal static BsdlFile GetDeviceFromRecord(DataRow row, RootIoContext context)
        {
            string basePath = context.BaseDir;
            UInt32 idCode = row.Field<uint>("IDCode");
            BsdlFile device =
                new BsdlFile
                {
                    DeviceType = row.Field<string>("DeviceType"),
                    Id = idCode,
                    Manufacturer = ManufacturerFromId(idCode),
                    Mask = row.Field<UInt32>("Mask"),
                    NoOfPins = row.Field<int>("NoPins"),
                    RevisionNumber = RevisionFromId(idCode)
                };

            // Get the path to BSDL device.
            string fullPath = row.Field<string>("Path");

            // If the BSDL file doesn't exist, try to make it absolute.
            if (!System.IO.File.Exists(fullPath))
            {
                string relPath = row.Field<string>("RelativePath");
                if (PathUtils.IsPathValid(relPath))
                {
                    // A relative base directory is made absolute through the current directory via
                    // GetFullPath.
                    relPath = PathUtils.IsAbsolute(basePath) ?
                        PathUtils.MakeAbsolute(relPath, basePath) :
                        Path.GetFullPath(Path.Combine(basePath, relPath));

                    // If neither path exists, the stored absolute path is kept unchanged.
                    if (System.IO.File.Exists(relPath))
                    {
                        fullPath = relPath;
                    }
                }
            }

            device.File = context.Root.CreateFile(fullPath, MelmeliaFileType.Bsdl);

            return device;
        }

        /// <summary>
        /// Returns the manfacturerer ID embedded into an ID number.
        /// </summary>
        /// <param name="idCode"></param>
        /// <returns></returns>
        public static UInt32 ManufacturerFromId(UInt32 idCode)
        {
            // Bits 1 to 11 of the ID code. Example: 0x0000093F & 0xFFE = 0x93E, shifted right by 1
            // gives 0x49F.
            return (idCode & (UInt32)(0xFFE)) >> 1;
        }

        /// <summary>
        /// Returns the revision number embedded into an ID number.
        /// </summary>
        /// <param name="idCode"></param>
        /// <returns></returns>
        public static UInt32 RevisionFromId(UInt32 idCode)
        {
            // Top four bits of the ID code. Example: 0x3000093F gives revision 3.
            return (idCode & (UInt32)(0xF0000000)) >> 28;
        }

        /// <summary>
        /// Two BsdlFileRecords will be considered equal if their id is the same.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as BsdlFile);
        }

        /// <summary>
        /// Two BsdlFileRecords will be considered equal if their id is the same.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(BsdlFile other)
        {
            if (other == null) { return false; }
            // Reference equality short cut; uses the overloaded == only if one exists, here it is
            // object identity.
            if (this == other) { return true; }

            if (Id != other.Id) { return false; }
            if (DeviceType != other.DeviceType) { return false; }
            if (Manufacturer != other.Manufacturer) { return false; }
            if (Mask != other.Mask) { return false; }
            if (NoOfPins != other.NoOfPins) { return false; }
            // File must not be null on this instance, or this call throws.
            if (!File.Equals(other.File)) { return false; }
            if (RevisionNumber != other.RevisionNumber) { return false; }
            if (!CustomCellsMatch(CustomCells, other.CustomCells)) { return false; }

            return true;
        }

        /// <summary>
        /// Order-insensitive comparison: equal counts and every cell of one list found in the
        /// other.
        /// </summary>
        private static bool CustomCellsMatch(List<CustomCell> thisList, List<CustomCell> otherList)
        {
            if ((thisList == null) && (otherList == null)) { return true; }
            if ((thisList == null) || (otherList == null)) { return false; }
            if (thisList.Count != otherList.Count) { return false; }

            foreach (var cell in thisList)
            {
                if (!otherList.Contains(cell)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Required as we have overridden the Equals method.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // CustomCells is left out so equal objects still hash alike whatever the cell order.
            return System.HashCode.Combine(Id, DeviceType, Manufacturer, Mask, NoOfPins, File, RevisionNumber);
        }
    }
}
