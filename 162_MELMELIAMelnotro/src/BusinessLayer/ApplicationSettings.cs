using System;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.Common.Container;
using MELMELIA.Library;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// Returns fixed values: both library paths are empty and the shared folder is null. Every
    /// setter except CurrentLibraryBuild discards the value assigned.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Application)]
    internal class ApplicationSettings : IApplicationSettings, ILibrarySettings
    {
        public string CompanyPartNumbersPath { get { return ""; } set { } }
        public int? CurrentLibraryBuild { get; set; }
        public string DefaultXJEaseLibraryPath { get { return ""; } }
        public string XJEaseLibraryPath { get { return DefaultXJEaseLibraryPath; } set { } }
        public string MelmeliaSharedFolder { get { return null; } }
        // As library settings: the library path never changes, and there are no user libraries.
        public event EventHandler<(string, string)> XJEaseLibraryPathSet { add { } remove { } }
        public bool ShowLibraryFilesInCategories { get; set; }
        public NotifiableUniqueList<XJEaseLibraryMetadata> UserXJEaseLibraries { get; } = new NotifiableUniqueList<XJEaseLibraryMetadata>();
    }
}
