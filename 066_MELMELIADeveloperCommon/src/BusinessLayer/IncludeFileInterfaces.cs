using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>Parses a library file into its XJEase model.</summary>
    public interface ILibraryFileParser
    {
        DeviceFile ParseDeviceFile(LibraryFile file, bool includeCode);
    }

    /// <summary>Finds the include files of library device files, in the file's own library or the Melmelia library.</summary>
    public interface IIncludeFileService
    {
        IEnumerable<LibraryFile> GetAllIncludeFiles(LibraryFile parentFile);
        Guid? GetLibraryIdForIncludeFile(Guid deviceFileLibraryId, string filename);
        LibraryFile GetIncludeFile(Guid libraryId, string filename);
    }
}
