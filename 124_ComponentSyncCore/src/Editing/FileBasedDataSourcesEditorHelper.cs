using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;

namespace ComponentSync.Core.Editing
{
    /// <summary>
    /// The tables that adding files created.
    /// </summary>
    public class AddedDataSources
    {
        public List<DataSourceTable> Tables { get; } = new List<DataSourceTable>();
    }

    /// <summary>
    /// Adds file databases (Excel, Access) and database library files to a configuration: each
    /// file becomes a data source with all its tables. A database library file (component sync
    /// only) is a text file naming the database ("ConnectionString=...") and the tables to use
    /// ("TableName=..." lines). Folders add the supported files they hold.
    /// </summary>
    public static class FileBasedDataSourcesEditorHelper
    {
        private const string DbLibExtension = ".DbLib";
        private const string ConnectionStringKey = "ConnectionString";
        private const string TableNameKey = "TableName";

        public static bool SupportsDbLibs(SynchronizationConfiguration configuration)
        {
            return configuration is ComponentSyncConfiguration;
        }

        public static bool IsSupportedFileType(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            var extension = Path.GetExtension(path) ?? string.Empty;
            return OleDbConnectionStringBuilderHelper.SupportedFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase)
                || string.Equals(extension, DbLibExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds every supported file among the paths (folders are searched, not recursively);
        /// a file that cannot be added is reported through onError (path, reason, exception) and
        /// skipped. Databases already in the configuration are not added again.
        /// </summary>
        public static async Task<AddedDataSources> AddDataSourcesAndTablesAsync(SynchronizationConfiguration configuration, IEnumerable<string> paths, Action<string, string, Exception> onError)
        {
            var result = new AddedDataSources();
            var files = paths.SelectMany(path => Directory.Exists(path) ? Directory.GetFiles(path).Where(IsSupportedFileType) : new[] { path });
            foreach (var file in files)
            {
                try
                {
                    var (connectionString, tableNames) = await Task.Run(() => ReadDatabase(configuration, file));
                    if (configuration.DataSources.HasDatabaseDataSource(connectionString))
                    {
                        onError(file, "The database is already a data source.", null);
                        continue;
                    }

                    var dataSource = configuration.DataSources.AddDatabaseDataSource(connectionString, file);
                    result.Tables.AddRange(tableNames.Select(name => dataSource.Tables.Add(name)));
                }
                catch (Exception e)
                {
                    onError(file, e.Message, e);
                }
            }
            return result;
        }

        private static (string ConnectionString, List<string> TableNames) ReadDatabase(SynchronizationConfiguration configuration, string file)
        {
            if (string.Equals(Path.GetExtension(file), DbLibExtension, StringComparison.OrdinalIgnoreCase))
            {
                if (!SupportsDbLibs(configuration))
                {
                    throw new NotSupportedException("Database libraries are supported by component synchronization only.");
                }
                var values = File.ReadAllLines(file).Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2).ToList();
                var connectionString = values.FirstOrDefault(pair => pair[0].Trim() == ConnectionStringKey)?[1].Trim();
                if (string.IsNullOrEmpty(connectionString))
                {
                    throw new InvalidDataException("The database library names no database.");
                }
                return (connectionString, values.Where(pair => pair[0].Trim() == TableNameKey).Select(pair => pair[1].Trim()).Distinct().ToList());
            }

            var fileConnectionString = OleDbConnectionStringBuilderHelper.BuildForFile(file) ?? throw new NotSupportedException("Unsupported file type.");
            return (fileConnectionString, OleDbSchemaLoader.LoadSchema(fileConnectionString).Select(table => table.Name).ToList());
        }
    }
}
