/*
 * Holds the state shown in a migration progress dialog: counters and status text for binding, an
 * elapsed-time clock, and a cancel command that asks for confirmation. Init starts a one-second
 * repeating timer. The timer fires on a thread-pool thread, so each tick is posted to the
 * synchronization context captured in the constructor, and ElapsedTime is updated there.
 * Confirming cancel sets IsCanceling, which makes CanCancel return false and disables the command.
 * It then raises Canceled so the owner can stop the work. Dispose stops and releases the timer
 * only if Init created it.
 */
using System;
using System.Threading;
using System.Timers;
using Melnotro.Controls.Wpf;
using DXP;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using Timer = System.Timers.Timer;

namespace LibraryMigrator.Server.ViewModels
{
	public class MigrationProgressViewModel : NotifyPropertyChangedBase, IDisposable
	{
		private readonly SynchronizationContext syncContext;
		private readonly ITaskDialog taskDialog;
		private string overallStatus = "Preparing...";
		private Timer elapsedTimer;
		private int processedItems;
		private int totalItems;
		private string entityStatus;
		private TimeSpan elapsedTime;
		private bool isCanceling;

		public MigrationProgressViewModel(ITaskDialog taskDialog)
		{
			// Captures the constructing thread's context so that timer ticks can update
			// ElapsedTime on that thread instead of on the timer's thread.
			syncContext = SynchronizationContext.Current;
			this.taskDialog = taskDialog ?? throw new ArgumentNullException(nameof(taskDialog));
			CancelCommand = new SimpleCommand(Cancel, CanCancel, false);
		}

		internal IDialogView View { get; set; }

		public event EventHandler<EventArgs> Canceled;

		public virtual int ProcessedItems
		{
			get { return processedItems; }
			set { Set(ref processedItems, value); }
		}

		public int TotalItems
		{
			get { return totalItems; }
			set { Set(ref totalItems, value); }
		}

		public virtual string EntityStatus
		{
			get { return entityStatus; }
			set { Set(ref entityStatus, value); }
		}

		public virtual string OverallStatus
		{
			get { return overallStatus; }
			set { Set(ref overallStatus, value); }
		}

		public TimeSpan ElapsedTime
		{
			get { return elapsedTime; }
			set { Set(ref elapsedTime, value); }
		}

		public bool IsCanceling
		{
			get { return isCanceling; }
			set { Set(ref isCanceling, value); }
		}

		public SimpleCommand CancelCommand { get; }

		private void Cancel()
		{
			var cancelResult = taskDialog.Show(
				"Stopping...",
				"Do you want to terminate migration process?",
				new[] { "Yes", "No" },
				TaskDialogIcon.Information);
			if (cancelResult == TaskDialogResult.Yes)
			{
				OverallStatus = "Canceling...";
				IsCanceling = true;
				// Makes the command query CanCancel again at once, so it sees IsCanceling as true
				// and the user cannot confirm a second time.
				CancelCommand.RaiseCanExecuteChanged();
				Canceled?.Invoke(this, EventArgs.Empty);
			}
		}

		private bool CanCancel()
		{
			return !IsCanceling;
		}

		public void Init()
		{
			elapsedTimer = new Timer { AutoReset = true, Interval = 1000 };
			elapsedTimer.Elapsed += ElapsedTimer_Elapsed;
			elapsedTimer.Start();
		}

		private void ElapsedTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			syncContext.Post(
				d =>
				{
					// Adds a fixed second on each delivered tick rather than measuring clock time,
					// so the value counts ticks.
					ElapsedTime += TimeSpan.FromSeconds(1);
				},
				null);
		}

		public void Dispose()
		{
			// The timer exists only after Init, so Dispose before Init does nothing.
			if (elapsedTimer != null)
			{
				elapsedTimer.Stop();
				elapsedTimer.Dispose();
			}
		}
	}
}
