/*
 * Kinds of database source: Access, Excel, CSV file, or connection string.
 */
namespace ComponentSync.Server.ViewModels.DataSources
{
    public enum DatabaseType
    {
        Access,
        Excel,
        Csv,
        ConnectionString
    }
}
