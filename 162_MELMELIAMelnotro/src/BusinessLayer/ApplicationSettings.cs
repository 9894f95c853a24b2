/*
 * Application-scoped settings in which only the nullable current library build stores a value;
 * every path reads back empty or null, and the path setters discard whatever is assigned.
 */
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.BusinessLayer
{
    [Lifetime(Lifetime.PerService, LifetimeScope.Application)]
    internal class ApplicationSettings : IApplicationSettings
    {
        public string CompanyPartNumbersPath { get { return ""; } set { } }
        public int? CurrentLibraryBuild { get; set; }
        public string DefaultXJEaseLibraryPath { get { return ""; } }
        public string XJEaseLibraryPath { get { return DefaultXJEaseLibraryPath; } set { } }
        public string MelmeliaSharedFolder { get { return null; } }
    }
}
