/*
 * Backs a dialog that shows and edits one synchronization schedule: none, at logon, daily or
 * weekly. Initialize reads the stored task from ISyncScheduleService and spreads it over the
 * trigger flags, time, intervals and day bits through the SyncTaskInfo setter. ApplyCommand
 * rebuilds a task through the getter and then creates it, or removes the stored task when the
 * result is null. Confirmations and errors go through IDialogManager and MessageBox, and
 * RequestClose tells the view to close.
 */
using Melnotro.Controls.Wpf;
using ComponentSync.Core.Schedule;
using ComponentSync.Server.Resources;
using RT_LoggerInterfaces;
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Input;

namespace ComponentSync.Server.ViewModels
{
    public class SchedulerViewModel : NotifyPropertyChangedBase
    {
        private bool isDailySelected;
        private bool isWhenLogOnSelected;
        private bool isWeeklySelected;
        private DateTime executeAt;
        private decimal daysInterval;
        private decimal weeksInterval;
        private bool isDontSynchronizeSelected;
        /// <summary>
        /// Holds the day bits used by the weekly trigger and starts with all seven named days set.
        /// The day properties read and write single bits of this field.
        /// </summary>
        private SyncTaskDaysOfWeek daysOfWeek = SyncTaskDaysOfWeek.Monday | SyncTaskDaysOfWeek.Sunday | SyncTaskDaysOfWeek.Tuesday | SyncTaskDaysOfWeek.Wednesday | SyncTaskDaysOfWeek.Thursday | SyncTaskDaysOfWeek.Friday | SyncTaskDaysOfWeek.Saturday;
        private bool isExecutionSettingsEnabled;
        private SyncTaskExecutionType executionType;

        public SchedulerViewModel(ISyncScheduleService syncScheduleService, IDialogManager dialogManager)
        {
            // Both dependencies are required, and a null throws ArgumentNullException naming the
            // parameter.
            this.SyncScheduleService = syncScheduleService ?? throw new ArgumentNullException("syncScheduleService");
            this.DialogManager = dialogManager ?? throw new ArgumentNullException("dialogManager");

            // These values show before Initialize runs, and stay when the stored task does not
            // replace them: today at midnight, with an interval of one.
            this.ExecuteAtTime = DateTime.Today;
            this.DaysInterval = 1;
            this.WeeksInterval = 1;

            this.ApplyCommand = new RelayCommand<object>(this.ApplyCommandExecute, this.ApplyCommandCanExecute);
        }

        /// <summary>
        /// Errors from reading the stored task are handled by reason. For the two schedule-conflict
        /// reasons the user is asked whether to remove the existing task. Declining raises
        /// RequestClose and leaves the state unchanged. Accepting removes the task and sets
        /// SyncTaskInfo to null, which selects don't-synchronize. Any other failure shows a generic
        /// error, is logged, and also falls back to don't-synchronize.
        /// </summary>
        public void Initialize()
        {
            try
            {
                try
                {
                    this.SyncTaskInfo = this.SyncScheduleService.GetTask();
                }
                catch (ScheduleServiceErrorException ex)when(ex.Reason == ScheduleServiceErrorReason.HigherThanSupportedDailyAndWeeklyTaskIsFound)
                {
                    if(!this.DialogManager.DisplayRemoveMultipleSchedulesConfirmation())
                    {
                        RequestClose?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        this.SyncScheduleService.RemoveTask();
                        this.SyncTaskInfo = null;
                    }
                }
                catch (ScheduleServiceErrorException ex) when (ex.Reason == ScheduleServiceErrorReason.IncompatibleDailyAndWeeklyTaskIsFound)
                {
                    if(!this.DialogManager.DisplayRemoveIncompatibleScheduleConfirmation())
                    {
                        RequestClose?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        this.SyncScheduleService.RemoveTask();
                        this.SyncTaskInfo = null;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.ShowError(
                        LocalizedStrings.Error_UnknownErrorOccured,
                        "Error");

                    log.Error($"Scheduler - unexpected error while initializing:\n{ex}");

                    this.SyncTaskInfo = null;
                }
            }
            catch (Exception ex)
            {
                log.Error($"Scheduler - unexpected error while initializing:\n{ex}");

                MessageBox.ShowError(
                    LocalizedStrings.Error_UnknownErrorOccured,
                    "Error");

                this.SyncTaskInfo = null;
            }
        }

        private ISyncScheduleService SyncScheduleService { get; }

        private IDialogManager DialogManager { get; }

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Each trigger flag passes UpdateExecutionSettingsState to SetAndRun, so changing any flag
        /// recomputes IsExecutionSettingsEnabled.
        /// </summary>
        public bool IsDontSynchronizeSelected
        {
            get { return this.isDontSynchronizeSelected; }

            set
            {
                this.SetAndRun(ref this.isDontSynchronizeSelected, value, this.UpdateExecutionSettingsState);
            }
        }

        public bool IsDailySelected
        {
            get { return this.isDailySelected; }

            set
            {
                this.SetAndRun(ref this.isDailySelected, value, this.UpdateExecutionSettingsState);
            }
        }

        public bool IsWeeklySelected
        {
            get { return this.isWeeklySelected; }

            set
            {
                this.SetAndRun(ref this.isWeeklySelected, value, this.UpdateExecutionSettingsState);
            }
        }

        public bool IsWhenLogOnSelected
        {
            get { return this.isWhenLogOnSelected; }

            set
            {
                this.SetAndRun(ref this.isWhenLogOnSelected, value, this.UpdateExecutionSettingsState);
            }
        }

        public DateTime ExecuteAtTime
        {
            get { return this.executeAt; }

            set { this.Set(ref this.executeAt, value); }
        }

        /// <summary>
        /// Held as a decimal and truncated to short only when the task is built in the SyncTaskInfo
        /// getter.
        /// </summary>
        public decimal DaysInterval
        {
            get { return this.daysInterval; }

            set { this.Set(ref this.daysInterval, value); }
        }

        public decimal WeeksInterval
        {
            get { return this.weeksInterval; }

            set { this.Set(ref this.weeksInterval, value); }
        }

        public bool Sunday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Sunday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Sunday, value); }
        }

        public bool Monday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Monday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Monday, value); }
        }

        public bool Tuesday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Tuesday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Tuesday, value); }
        }

        public bool Wednesday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Wednesday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Wednesday, value); }
        }

        public bool Thursday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Thursday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Thursday, value); }
        }

        public bool Friday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Friday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Friday, value); }
        }

        public bool Saturday
        {
            get { return this.GetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Saturday); }

            set { this.SetDayOfWeekFlagValue(SyncTaskDaysOfWeek.Saturday, value); }
        }

        public SyncTaskExecutionType ExecutionType
        {
            get { return this.executionType; }

            set { this.Set(ref this.executionType, value); }
        }

        /// <summary>
        /// Written only by UpdateExecutionSettingsState; the private setter keeps the view from
        /// changing it.
        /// </summary>
        public bool IsExecutionSettingsEnabled
        {
            get
            {
                return this.isExecutionSettingsEnabled;
            }

            private set
            {
                this.Set(ref this.isExecutionSettingsEnabled, value);
            }
        }

        public event EventHandler RequestClose;

        #endregion

        #region PRIVATE PROPERTIES

        /// <summary>
        /// The getter checks the flags in the order logon, daily, weekly, so if several are true
        /// the first one wins. When none is true it returns null, meaning don't synchronize.
        /// </summary>
        private SyncTaskInfo SyncTaskInfo
        {
            get
            {
                if (this.IsWhenLogOnSelected)
                {
                    return SyncTaskInfo.CreateOnLogon();
                }

                if (this.IsDailySelected)
                {
                    // Converting a decimal to short truncates toward zero, so 2.7 becomes 2. A
                    // value outside the short range throws OverflowException, which the general
                    // handler in ApplyCommandExecute reports.
                    return SyncTaskInfo.CreateDaily(this.ExecuteAtTime, (short)this.DaysInterval, this.ExecutionType, this.AccountPassword);
                }

                if (this.IsWeeklySelected)
                {
                    return SyncTaskInfo.CreateWeekly(this.ExecuteAtTime, (short)this.WeeksInterval, this.daysOfWeek, this.ExecutionType, this.AccountPassword);
                }

                // Don't synchronize.
                return null;
            }

            // The setter turns on one flag per trigger and does not clear the other flags. Null
            // and logon force RequiresPersonLoggedIn. Daily and weekly copy the time, interval and
            // execution type, calling .Value on nullable members, which throws when the task lacks
            // them. A trigger outside these three cases changes nothing.
            set
            {
                if (value == null)
                {
                    this.IsDontSynchronizeSelected = true;
                    this.ExecutionType = SyncTaskExecutionType.RequiresPersonLoggedIn;

                    return;
                }

                switch (value.Trigger)
                {
                    case SyncTaskTrigger.Logon:
                        this.IsWhenLogOnSelected = true;
                        this.ExecutionType = SyncTaskExecutionType.RequiresPersonLoggedIn;
                        break;

                    case SyncTaskTrigger.Daily:
                        this.IsDailySelected = true;
                        this.ExecuteAtTime = value.ExecuteAtTime.Value;
                        this.DaysInterval = value.Interval.Value;
                        this.ExecutionType = value.ExecutionType;
                        break;

                    case SyncTaskTrigger.Weekly:
                        this.IsWeeklySelected = true;
                        this.ExecuteAtTime = value.ExecuteAtTime.Value;
                        this.WeeksInterval = value.Interval.Value;
                        this.ExecutionType = value.ExecutionType;
                        // daysOfWeek is written directly here, skipping SetDayOfWeekFlagValue, so
                        // notifications for all seven day properties are raised by hand.
                        this.daysOfWeek = value.DaysOfExecution.Value;
                        this.RaisePropertyChanged(nameof(this.Sunday));
                        this.RaisePropertyChanged(nameof(this.Monday));
                        this.RaisePropertyChanged(nameof(this.Tuesday));
                        this.RaisePropertyChanged(nameof(this.Wednesday));
                        this.RaisePropertyChanged(nameof(this.Thursday));
                        this.RaisePropertyChanged(nameof(this.Friday));
                        this.RaisePropertyChanged(nameof(this.Saturday));

                        break;
                }
            }
        }

        /// <summary>
        /// Set only by ApplyCommandExecute from the password dialog, then passed into a daily or
        /// weekly task.
        /// </summary>
        private SecureString AccountPassword { get; set; }

        #endregion

        #region COMMANDS

        public ICommand ApplyCommand { get; }

        /// <summary>
        /// The password is asked for before SyncTaskInfo is read, because the getter passes
        /// AccountPassword into the task. Cancelling the dialog returns with nothing changed and
        /// the window still open. RequestClose is raised only after the service call returns.
        /// </summary>
        private void ApplyCommandExecute(object obj)
        {
            try
            {
                // A password is asked for only for daily or weekly tasks that run regardless of
                // whether someone is logged in; logon and none skip the prompt.
                if (this.ExecutionType == SyncTaskExecutionType.RegardlessIfPersonLoggedIn
                    && (this.IsDailySelected || this.IsWeeklySelected))
                {
                    if (
                        !this.DialogManager
                            .DisplayAccountPasswordDialog(out SecureString accountPassword))
                    {
                        return;
                    }

                    this.AccountPassword = accountPassword;
                }

                var syncTask = this.SyncTaskInfo;

                // The wait cursor is disposed when the service call ends, whether it returns or
                // throws.
                using (new WaitCursor())
                {
                    if (syncTask == null)
                    {
                        this.SyncScheduleService.RemoveTask();
                    }
                    else
                    {
                        this.SyncScheduleService.CreateTask(syncTask);
                    }
                }

                RequestClose?.Invoke(this, EventArgs.Empty);
            }
            catch (ScheduleServiceErrorException ex) when (ex.Reason == ScheduleServiceErrorReason.PasswordIsIncorrect)
            {
                MessageBox.ShowError(
                    LocalizedStrings.SchedulerWindow_Error_PasswordIsIncorrect,
                    "Error");
            }
            catch (Exception e)
            {
                MessageBox.ShowError(
                    LocalizedStrings.Error_UnknownErrorOccured,
                    "Error");

                log.Error($"Scheduler - unexpected error while creating or updating task:\n{e}");
            }
        }

        /// <summary>
        /// Apply is always allowed unless weekly is selected. With weekly, at least one bit of
        /// daysOfWeek under mask 127 must be set; for example, clearing all seven day properties
        /// from the default leaves zero and disables Apply.
        /// </summary>
        private bool ApplyCommandCanExecute(object obj)
        {
            return !this.IsWeeklySelected || ((int)this.daysOfWeek & 127) > 0;
        }

        #endregion

        private bool GetDayOfWeekFlagValue(SyncTaskDaysOfWeek day)
        {
            // Any overlap between the stored bits and the given day's bits counts as set.
            return ((int)this.daysOfWeek & (int)day) > 0;
        }

        /// <summary>
        /// Returns early when the bit already matches, so no notification fires. Otherwise it ORs
        /// the bit in or masks it out, then raises PropertyChanged under the calling property's
        /// name; for example, Monday = false clears only the Monday bit.
        /// </summary>
        private void SetDayOfWeekFlagValue(SyncTaskDaysOfWeek day, bool value, [CallerMemberName] string propertyName = null)
        {
            if (this.GetDayOfWeekFlagValue(day) == value)
            {
                return;
            }

            this.daysOfWeek = value ? this.daysOfWeek | day : this.daysOfWeek & ~day;
            this.RaisePropertyChanged(propertyName);
        }

        private void UpdateExecutionSettingsState()
        {
            // Enabled only when neither don't-synchronize nor logon is selected. The
            // non-short-circuit & evaluates both flags and gives the same result as && would.
            this.IsExecutionSettingsEnabled = !this.IsDontSynchronizeSelected & !this.IsWhenLogOnSelected;
        }

        /// <summary>
        /// One logger shared by all instances.
        /// </summary>
        private static readonly ILogger log = LoggerManager.GetLogger();
    }
}
