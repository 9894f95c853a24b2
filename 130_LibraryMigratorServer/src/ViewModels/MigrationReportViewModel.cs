/*
 * Turns a finished migration result into the text of a report dialog: a success or failure kind, a
 * matching headline and a block of details. LoadFromResult must run before these properties are
 * read. It builds the details from the error message and from one line for each nonzero migrated
 * count. OpenLogCommand passes ReportDatas, which the caller sets, to the log reporter and then
 * closes the view if one is attached.
 */
using System.Collections.Generic;
using System.Text;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using System.Windows.Input;
using LibraryMigrator.Server.Models;
using System;
using static System.Environment;

namespace LibraryMigrator.Server.ViewModels
{
	public class MigrationReportViewModel : NotifyPropertyChangedBase
	{
		internal const string SuccessMessage = "Migration Successfully Completed";
		internal const string FailureMessage = "Migration Failed";
		private readonly IMigrationLogReporter migrationReporter;

		public MigrationReportViewModel(IMigrationLogReporter migrationReporter)
		{
			this.migrationReporter = migrationReporter;
			OpenLogCommand = new SimpleCommand(() => OpenLog());
		}

		internal IDialogView View { get; set; }

		public OperationResultKind ResultKind { get; private set; }

		public string StatusMessage { get; private set; }

		public string Details { get; private set; }

		internal List<ReportData> ReportDatas { get; set; }

		public ICommand OpenLogCommand { get; }

		public void LoadFromResult(MigrationResult migrationResult)
		{
			if (migrationResult == null)
			{
				throw new ArgumentNullException(nameof(migrationResult));
			}

			ResultKind = migrationResult.IsSucceed ? OperationResultKind.Success : OperationResultKind.Failure;
			StatusMessage = migrationResult.IsSucceed ? SuccessMessage : FailureMessage;
			Details = BuildDetails(migrationResult);
		}

		private static string BuildDetails(MigrationResult result)
		{
			var sb = new StringBuilder();
			// The error message is used only on failure; on success it is ignored even if it is
			// set.
			if (!result.IsSucceed && !string.IsNullOrEmpty(result.ErrorMessage))
			{
				sb.AppendLine(result.ErrorMessage);
			}

			if (result.MigratedComponentCount != 0)
			{
				sb.AppendLine($"Migrated components: {result.MigratedComponentCount}");
			}

			if (result.MigratedModelCount != 0)
			{
				sb.AppendLine($"Migrated models: {result.MigratedModelCount}");
			}

			if (result.MigratedDatasheetCount != 0)
			{
				sb.AppendLine($"Migrated datasheets: {result.MigratedDatasheetCount}");
			}

			if (result.MigratedComponentTemplateCount != 0)
			{
				sb.AppendLine($"Migrated component templates: {result.MigratedComponentTemplateCount}");
			}

			// Trim removes the line break that the last AppendLine leaves, and also any at the
			// start. Example: a failure with message "X" and 3 components gives "X" and "Migrated
			// components: 3" on two lines with no final newline. A success with all counts at zero
			// gives an empty string.
			return sb.ToString().Trim(NewLine.ToCharArray());
		}

		private void OpenLog()
		{
			migrationReporter.Show(ReportDatas);
			View?.Close();
		}
	}
}
