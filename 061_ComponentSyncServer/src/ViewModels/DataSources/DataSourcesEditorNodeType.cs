namespace ComponentSync.Server.ViewModels.DataSources
{
    /// <summary>
    /// Type of Data Sources Editor Tree Node.
    /// </summary>
    public enum DataSourcesEditorNodeType
    {
        /// <summary>
        /// Tree node levels, from the outermost to the innermost: folder, database, table.
        /// </summary>
        DatabaseFolder,
        Database,
        DataSourceTable
    }
}
