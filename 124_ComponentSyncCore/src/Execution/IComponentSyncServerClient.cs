/*
 * Contract for a server client that starts a zipped CSV import, polls its status with error text,
 * reads logs, stops, and is disposable.
 */
using System;

namespace ComponentSync.Core.Execution
{
	public enum ComponentSyncTaskStatus
	{
		InProgress,
		Success,
		Failed
	}

	public interface IComponentSyncServerClient : IDisposable
	{
		void StartCsvImport(string zipFilePath);
		
		ComponentSyncTaskStatus CheckImportStatus(out string errorMessage);

		string LoadImportLogs();

		void StopImport();
	}
}
