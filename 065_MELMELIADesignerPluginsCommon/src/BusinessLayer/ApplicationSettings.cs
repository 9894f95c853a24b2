/*
 * Supplies fixed settings for the plugin lifetime scope: paths read as empty or null, their
 * setters discard values, and only CurrentLibraryBuild keeps what is assigned.
 */
using MELMELIA.DeveloperCommon;
using MELMELIA.DeveloperCommon.BusinessLayer;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    [Lifetime(Lifetime.SingletonInstancePerLifetimeScope, LifetimeScope.Plugin)]
    internal class ApplicationSettings : IApplicationSettings
    {
        public string CompanyPartNumbersPath { get => ""; set { } }
        public int? CurrentLibraryBuild { get; set; }
        public string DefaultXJEaseLibraryPath => "";
        /// <summary>
        /// Reads always mirror DefaultXJEaseLibraryPath, so any assigned value is lost.
        /// </summary>
        public string XJEaseLibraryPath { get => DefaultXJEaseLibraryPath; set { } }
        public string MelmeliaSharedFolder => null;
    }
}
