/*
 * Contract for reading, creating and removing the scheduled synchronization task, and for exposing
 * its file paths.
 */
namespace ComponentSync.Core.Schedule
{
	public interface ISyncScheduleService
	{
		string ConfigurationFilePath { get; }
		string ExecutorFilePath { get; }

		SyncTaskInfo GetTask();
		void RemoveTask();
		void CreateTask(SyncTaskInfo syncTaskInfo);
	}
}
