/*
 * Shows the migrator's current processing stage during analysis. It subscribes to the service's
 * progress event in the constructor and copies each event's Stage into CurrentProgress for
 * binding.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.ViewModels.SimpleMigration
{
	public class SimpleMigrationAnalyzeViewModel : NotifyPropertyChangedBase
	{
		private string currentProgress;

		public SimpleMigrationAnalyzeViewModel(ILibraryMigratorService libraryMigratorService)
		{
			libraryMigratorService.ProcessProgressEvent += LibraryMigratorProcessHandler;
		}

		private void LibraryMigratorProcessHandler(object sender, ProgressEventArgs arg)
		{
			CurrentProgress = arg.Stage;
		}

		public string CurrentProgress
		{
			get { return currentProgress; }
			private set { Set(ref currentProgress, value); }
		}
	}
}
