/*
 * Drives the simple migration dialog for one library. Setup stores the path. Prepare initialises
 * the migrator, adds and processes the library, and then switches the stage from the analyse view
 * to the description view, which enables Migrate and Advanced. Migrate validates first; on
 * violations it fills the message panel and shows a blocking dialog. Otherwise it records a
 * migration close, closes the view, runs the progress dialog, shows the report and disposes the
 * container. Advanced closes the view and sends a module command to reopen the library in advanced
 * mode, and Cancel stops processing and closes the view.
 */
using System;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Infrastructure.InversionOfControl;
using LibraryMigrator.Server.Utils;
using LibraryMigrator.Server.ViewModels.SimpleMigration;
using static System.IO.Path;
using TaskDialogIcon = DXP.TaskDialogIcon;

namespace LibraryMigrator.Server.ViewModels
{
	public class SimpleMigrationViewModel : NotifyPropertyChangedBase
	{
		private const int DefaultsDialogHeight = 276;
		private const int DefaultsDialogWidth = 480;
		private readonly DependencyContainer container;
		private readonly ILibraryMigratorService migratorService;
		private readonly SimpleMigrationDescriptionViewModel descriptionViewModel;
		private readonly Func<IMigrationProgressDialogRunner> progressDialogRunnerFactory;
		private readonly IMessagePanelAdapter messagePanelAdapter;
		private readonly ITaskDialog taskDialog;
		private readonly IModuleCommandSender moduleCommandSender;
		private readonly IMigrationReportDialog reportDialog;
		private string libraryPath;
		private string folderGuid;
		private double dialogWidth = DefaultsDialogWidth;
		private double dialogHeight = DefaultsDialogHeight;
		private CloseReason closeReason;
		private NotifyPropertyChangedBase currentStageViewModel;
		private string libraryName;

		/// <summary>
		/// This constructor sets only the description stage and leaves the services and commands
		/// unset.
		/// </summary>
		public SimpleMigrationViewModel()
		{
			CurrentStageViewModel = new SimpleMigrationDescriptionViewModel();
		}

		public SimpleMigrationViewModel(
			DependencyContainer container,
			ILibraryMigratorService libMigratorService,
			IMigrationReportDialog reportDialog,
			SimpleMigrationDescriptionViewModel descriptionViewModel,
			Func<IMigrationProgressDialogRunner> progressDialogRunnerFactory,
			IMessagePanelAdapter messagePanelAdapter,
			ITaskDialog taskDialog,
			IModuleCommandSender moduleCommandSender)
		{
			this.container = container;
			migratorService = libMigratorService;
			this.reportDialog = reportDialog;
			this.descriptionViewModel = descriptionViewModel;
			this.progressDialogRunnerFactory = progressDialogRunnerFactory;
			this.messagePanelAdapter = messagePanelAdapter;
			this.taskDialog = taskDialog;
			this.moduleCommandSender = moduleCommandSender;

			// The close reason stays Cancel unless a migration passes validation.
			closeReason = CloseReason.Cancel;
			// The analyse stage is shown first; while it is current, both CanExecute checks return
			// false.
			CurrentStageViewModel = new SimpleMigrationAnalyzeViewModel(libMigratorService);
			InitializeCommands();
		}

		public AsyncCommand<ISimpleMigrationView> MigrateCommand { get; private set; }

		public ICommand CancelCommand { get; private set; }

		public RelayCommand<ISimpleMigrationView> AdvancedCommand { get; private set; }

		public double DialogWidth
		{
			get { return dialogWidth; }
			set { Set(ref dialogWidth, value); }
		}

		public double DialogHeight
		{
			get { return dialogHeight; }
			set { Set(ref dialogHeight, value); }
		}

		public NotifyPropertyChangedBase CurrentStageViewModel
		{
			get { return currentStageViewModel; }
			set { Set(ref currentStageViewModel, value); }
		}

		public string LibraryName
		{
			get { return libraryName; }
			set { Set(ref libraryName, value); }
		}

		public CloseReason CloseReason
		{
			get { return closeReason; }
		}

		public void Setup(string libraryPath, string folderGuid)
		{
			if (string.IsNullOrEmpty(libraryPath))
			{
				throw new ArgumentException(@"Library path cannot be empty");
			}

			this.libraryPath = libraryPath;
			this.folderGuid = folderGuid;
			LibraryName = GetFileName(libraryPath);
		}

		/// <summary>
		/// As async void, Prepare returns to its caller at the first await, and the caller gets no
		/// completion signal; the stage switch at the end is the visible one.
		/// </summary>
		public async void Prepare()
		{
			await migratorService.InitializeLibraryMigratorAsync(folderGuid);
			bool isSuccess = false;
			List<ILibrary> librarylist = migratorService.AddLibrary(libraryPath);
			try
			{
				isSuccess = await migratorService.ProcessLibrariesAsync(librarylist);
			}
			finally
			{
				// If processing returns false or throws, every library just added is removed
				// again. After a false result the description is still shown; after an exception
				// it is not reached.
				if (!isSuccess)
				{
					foreach (ILibrary library in librarylist)
					{
						migratorService.RemoveLibrary(library);
					}
				}
			}

			ShowMigrationDescription();
		}

		private void ShowMigrationDescription()
		{
			descriptionViewModel.LoadData(migratorService);
			CurrentStageViewModel = descriptionViewModel;
			// Commands query CanExecute again now that the stage is no longer the analyse view.
			MigrateCommand.RaiseCanExecuteChanged();
			AdvancedCommand.RaiseCanExecuteChanged();
		}

		private void InitializeCommands()
		{
			AdvancedCommand = new RelayCommand<ISimpleMigrationView>(AdvancedCommandExecute, AdvancedCommandCanExecute);
			MigrateCommand = new AsyncCommand<ISimpleMigrationView>(MigrateCommandExecute, MigrateCommandCanExecute, false, false);
			CancelCommand = new RelayCommand<ISimpleMigrationView>(CancelCommandExecute, x => true, false);
		}

		private bool AdvancedCommandCanExecute(ISimpleMigrationView view)
		{
			return !(CurrentStageViewModel is SimpleMigrationAnalyzeViewModel);
		}

		private void AdvancedCommandExecute(ISimpleMigrationView view)
		{
			view.Close();
			// The payload is pipe-separated; for a path P it reads "LibraryPath=P|Mode=Advanced".
			moduleCommandSender.Send("LibraryMigrator:MigrateLibraryList", "LibraryPath=" + libraryPath + "|Mode=Advanced");
		}

		private bool MigrateCommandCanExecute(object obj)
		{
			return !(CurrentStageViewModel is SimpleMigrationAnalyzeViewModel);
		}

		private async Task MigrateCommandExecute(ISimpleMigrationView view)
		{
			if (!migratorService.Validate())
			{
				messagePanelAdapter.Clear();
				List<ViolationMessageDto> violations = MigratorUtils.GetViolations(migratorService);
				messagePanelAdapter.ShowMessages(violations);
				taskDialog.Show(
					MigratorUtils.BuildValidationSummaryText(violations),
					"Unable to continue migrate operation",
					new[] { "Cancel\nFix violations and try to migrate later" },
					TaskDialogIcon.Critical);
				return;
			}

			// Set before the view closes, so code that reads CloseReason after closing sees
			// Migration.
			closeReason = CloseReason.Migration;
			view.Close();
			await Migrate();
		}

		private async Task Migrate()
		{
			MigrationResult result = await progressDialogRunnerFactory().RunAsync(migratorService);
			reportDialog.Show(result, migratorService.Report);
			// The container is disposed only after the progress run and the report call have
			// returned.
			container.Dispose();
		}

		private void CancelCommandExecute(ISimpleMigrationView view)
		{
			// Asks the service to stop any library processing before the view closes.
			migratorService.CancelProcessLibraries();
			view.Close();
		}
	}
}
