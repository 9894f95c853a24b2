/*
 * Holds library and part-number paths, the current library build and the default library path.
 */
namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    public interface IApplicationSettings
    {
        string XJEaseLibraryPath { get; set; }
        string CompanyPartNumbersPath { get; set; }
        int? CurrentLibraryBuild { get; }
        string DefaultXJEaseLibraryPath { get; }
    }
}
