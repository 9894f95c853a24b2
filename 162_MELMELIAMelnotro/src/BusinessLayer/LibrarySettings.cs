using System;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.Library;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// The extension's library settings, as the designer plug-ins have theirs: the library path is the default one and
    /// never changes, and there are no user libraries.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Application)]
    internal class LibrarySettings : ILibrarySettings
    {
        public string CompanyPartNumbersPath { get { return ""; } set { } }
        public int? CurrentLibraryBuild { get; set; }
        public string DefaultXJEaseLibraryPath { get { return ""; } }
        public string XJEaseLibraryPath { get { return DefaultXJEaseLibraryPath; } set { } }
        public event EventHandler<(string, string)> XJEaseLibraryPathSet { add { } remove { } }
        public bool ShowLibraryFilesInCategories { get; set; }
        public NotifiableUniqueList<XJEaseLibraryMetadata> UserXJEaseLibraries { get; } = new NotifiableUniqueList<XJEaseLibraryMetadata>();
    }
}
