/*
 * Declares the initialization status values and the asynchronous mapping operations: loading an
 * existing mapping while applying fix options, or mapping a table automatically.
 */
using System.Threading.Tasks;
using ComponentSync.Core.Configuration;

namespace ComponentSync.Server.Mapping
{
    public enum DataSourceTableMapperInitializationStatus
    {
        NotInitialized,
        Success,
        CannotLoadDataSourceTableData,
        UnexpectedError
    }

    public interface IDataMapper
    {
        Task InitializeForExistingMappingAndFixIssuesAsync(DataSourceTable table, DataSourceTableMapperFixOptions options);
        Task AutoMapTableAsync(DataSourceTable table);
        Task InitializeForExistingMappingAndFixIssuesAsync();
    }
}
