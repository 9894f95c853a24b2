namespace Melnotro.BOM.Export
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Common;

    /// <summary>
    /// Factory that should be used to create instance of Export Manager.
    /// </summary>
    public static class BomExportFactory
    {
        private const string ExportManagerAssemblyName = "Melnotro.BOM.Export.dll";

        /// <summary>
        /// Lazy defers loading the export engine until ExportManager is first read, and then loads
        /// it only once; later reads reuse the same instance, including a null result.
        /// </summary>
        private static readonly Lazy<IBomExportManager> ExportManagerInstance = new Lazy<IBomExportManager>(GetExportManager);

        /// <summary>
        /// Export manager instance that allows to export BOM either synchronously, or asynchronously.
        /// </summary>
        /// <example>
        /// A code sample to invoke export manager:
        /// <code>
        /// var configuration = BomExportFactory.ExportManager.CreateExportConfiguration(@"C:\Temp\BOM.csv");
        /// BomExportFactory.ExportManager.Export(ExporterName.Csv, bomManager, configuration);
        /// </code>
        /// </example>
        /// <remarks>Shouldn't be called outside of Melnotro process.</remarks>
        public static IBomExportManager ExportManager
        {
            get { return ExportManagerInstance.Value; }
        }

        /// <summary>
        /// Returns null when the loaded assembly exports no type implementing IBomExportManager;
        /// the first matching type is used.
        /// </summary>
        private static IBomExportManager GetExportManager()
        {
            // Loads the engine from the same directory as this contracts assembly, not from the
            // current working directory.
            var exportManagerTypes = Assembly.LoadFrom(Path.Combine(AssemblyDirectory, ExportManagerAssemblyName)).ExportedTypes;
            Type type = exportManagerTypes.FirstOrDefault(x => typeof(IBomExportManager).IsAssignableFrom(x));
            return type != null ? (IBomExportManager)Activator.CreateInstance(type) : null;
        }

        private static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI, so its path is taken and unescaped; for example, "%20"
                // becomes a space before the directory is extracted.
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }
    }
}
