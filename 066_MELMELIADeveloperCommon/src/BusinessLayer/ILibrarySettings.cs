using System;
using MELMELIA.Collections;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>The stored library settings: the XJEase library paths and the company part-number file.</summary>
    public interface ILibrarySettings
    {
        string CompanyPartNumbersPath { get; set; }
        int? CurrentLibraryBuild { get; set; }
        string DefaultXJEaseLibraryPath { get; }
        string XJEaseLibraryPath { get; set; }
        event EventHandler<(string, string)> XJEaseLibraryPathSet;
        bool ShowLibraryFilesInCategories { get; set; }
        NotifiableUniqueList<XJEaseLibraryMetadata> UserXJEaseLibraries { get; }
    }
}
