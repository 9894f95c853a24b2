/*
 * Fills the IDataMapper role for part configurations but does no mapping. Each method ignores its
 * arguments and finishes at once.
 */
using System.Threading.Tasks;

using ComponentSync.Core.Configuration;

namespace ComponentSync.Server.Mapping
{
	public class PartMapper : IDataMapper
	{
		public Task InitializeForExistingMappingAndFixIssuesAsync(DataSourceTable table, DataSourceTableMapperFixOptions options)
		{
			return CompletedTask;
		}

		public Task AutoMapTableAsync(DataSourceTable table)
		{
			return CompletedTask;
		}

		public Task InitializeForExistingMappingAndFixIssuesAsync()
		{
			return CompletedTask;
		}

		/// <summary>
		/// Built once and shared by all three methods; Task.FromResult yields a task that is
		/// already completed.
		/// </summary>
		private static readonly Task CompletedTask = Task.FromResult<object>(null);
	}
}
