using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace ComponentSync.Core.Data
{
    /// <summary>
    /// A table (or view) of a database.
    /// </summary>
    public class DbTableInfo
    {
        public DbTableInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Reads which tables an OLE DB database has.
    /// </summary>
    public static class OleDbSchemaLoader
    {
        public static DbTableInfo[] LoadSchema(string connectionString)
        {
            using (var connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, null });
                return schema.Rows.Cast<DataRow>()
                    .Where(row => new[] { "TABLE", "VIEW" }.Contains(row["TABLE_TYPE"] as string))
                    .Select(row => new DbTableInfo((string)row["TABLE_NAME"]))
                    .ToArray();
            }
        }
    }
}
