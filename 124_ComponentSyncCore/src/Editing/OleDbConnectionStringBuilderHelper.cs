using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

namespace ComponentSync.Core.Editing
{
    /// <summary>
    /// OLE DB connection strings for file databases (Excel workbooks, Access databases) and checks
    /// that a connection string can be opened.
    /// </summary>
    public static class OleDbConnectionStringBuilderHelper
    {
        private const string Provider = "Microsoft.ACE.OLEDB.12.0";

        private static readonly Dictionary<string, string> extendedProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".xls", "Excel 8.0;HDR=YES;IMEX=1" },
            { ".xlsx", "Excel 12.0 Xml;HDR=YES;IMEX=1" },
            { ".xlsm", "Excel 12.0 Macro;HDR=YES;IMEX=1" },
            { ".mdb", null },
            { ".accdb", null },
        };

        internal static IEnumerable<string> SupportedFileExtensions => extendedProperties.Keys;

        /// <summary>
        /// The connection string that opens the file as a database; null for other file types.
        /// </summary>
        internal static string BuildForFile(string filePath)
        {
            if (!extendedProperties.TryGetValue(Path.GetExtension(filePath) ?? string.Empty, out var properties))
            {
                return null;
            }

            var builder = new OleDbConnectionStringBuilder { Provider = Provider, DataSource = filePath };
            if (properties != null)
            {
                builder["Extended Properties"] = properties;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Opens and closes a connection; on failure the reason is handed back.
        /// </summary>
        public static bool TryConnect(string connectionString, ref Exception exception)
        {
            try
            {
                using (var connection = new OleDbConnection(connectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }
    }
}
