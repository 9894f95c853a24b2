/*
 * Immutable description of a sync schedule, built only through three factory methods that fix
 * which fields each trigger sets. Daily sets a start time and interval, weekly adds days of the
 * week and rejects a non-positive interval, and on-logon sets neither and forces
 * RunOnlyIfUserLoggedOn with no password. SyncScheduleService.CreateTask reads it to build
 * scheduler triggers, and ConvertFromWinTask builds one from an existing task with a null
 * password.
 */
using System;
using System.Security;

namespace ComponentSync.Core.Schedule
{
    public class SyncTaskInfo
    {
        /// <summary>
        /// No day flags are set; the interval is not range-checked here and becomes the trigger's
        /// DaysInterval.
        /// </summary>
        public static SyncTaskInfo CreateDaily(DateTime executeAt, short interval, SyncTaskExecutionType executionType, SecureString accountPassword)
        {
            return new SyncTaskInfo(
                SyncTaskTrigger.Daily,
                executeAt,
                interval,
                executionDaysOfTheWeek: null,
                executionType: executionType,
                accountPassword: accountPassword);
        }

        /// <summary>
        /// An interval of 0 or below throws ArgumentOutOfRangeException; 2 means every second week
        /// on the given days.
        /// </summary>
        public static SyncTaskInfo CreateWeekly(DateTime executeAt, short interval, SyncTaskDaysOfWeek executionDaysOfTheWeek, SyncTaskExecutionType executeIfUserNotLoggedIn, SecureString accountPassword)
        {
            if (interval <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(interval), "Value must be greater than 0");
            }

            return new SyncTaskInfo(
                SyncTaskTrigger.Weekly,
                executeAt,
                interval,
                executionDaysOfTheWeek,
                executeIfUserNotLoggedIn,
                accountPassword);
        }

        /// <summary>
        /// Leaves time, interval, days and password null, since a logon trigger needs none of them.
        /// </summary>
        public static SyncTaskInfo CreateOnLogon()
        {
            return new SyncTaskInfo(
                SyncTaskTrigger.OnLogon,
                executeAt: null,
                interval: null,
                executionDaysOfTheWeek: null,
                executionType: SyncTaskExecutionType.RunOnlyIfUserLoggedOn,
                accountPassword: null);
        }

        /// <summary>
        /// Private so the factories above are the only way to create an instance with a consistent
        /// combination of fields.
        /// </summary>
        private SyncTaskInfo(
            SyncTaskTrigger trigger,
            DateTime? executeAt,
            short? interval,
            SyncTaskDaysOfWeek? executionDaysOfTheWeek,
            SyncTaskExecutionType executionType,
            SecureString accountPassword)
        {
            this.Trigger = trigger;
            this.ExecuteAtTime = executeAt;
            this.Interval = interval;
            this.DaysOfExecution = executionDaysOfTheWeek;
            this.AccountPassword = accountPassword;
            this.ExecutionType = executionType;
        }

        public SyncTaskTrigger Trigger { get; }
        public DateTime? ExecuteAtTime { get; }
        public SecureString AccountPassword { get; }
        public SyncTaskExecutionType ExecutionType { get; }
        public short? Interval { get; }
        public SyncTaskDaysOfWeek? DaysOfExecution { get; }
    }
}
