/*
 * Reads, creates and removes the Windows Task Scheduler task that runs the executor on one
 * configuration file. A task counts as associated when its first action is an exec action whose
 * program and arguments equal ExecutorFilePath and ConfigurationFilePath after surrounding quotes
 * are stripped; GetTask, RemoveTask and CreateTask all begin with that search, which goes through
 * GetTaskFolder. CreateTask reuses a single compatible task, clears duplicates or incompatible
 * ones, then rebuilds the triggers and action from a SyncTaskInfo and registers the result.
 * ConvertFromWinTask maps a scheduler task back to a SyncTaskInfo and is what decides
 * compatibility. Failures surface as ScheduleServiceErrorException with a reason.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;

namespace ComponentSync.Core.Schedule
{
    /// <summary>
    /// Manages the one scheduler task that runs ExecutorFilePath with ConfigurationFilePath as its
    /// argument, inside a subfolder under the Melnotro task folder.
    /// </summary>
    public class SyncScheduleService : ISyncScheduleService
    {
        /// <summary>
        /// Each argument must be non-blank; windowsTaskSchedulerFolder names the subfolder created
        /// under the MelnotroTasksFolderName folder.
        /// </summary>
        public SyncScheduleService(string windowsTaskSchedulerFolder, string configurationFilePath, string executorFilePath)
        {
            if (string.IsNullOrWhiteSpace(windowsTaskSchedulerFolder))
            {
                throw new ArgumentException(nameof(windowsTaskSchedulerFolder));
            }

            if (string.IsNullOrWhiteSpace(configurationFilePath))
            {
                throw new ArgumentNullException(nameof(configurationFilePath));
            }

            if (string.IsNullOrWhiteSpace(executorFilePath))
            {
                throw new ArgumentNullException(nameof(executorFilePath));
            }

            this.WindowsTaskSchedulerFolder = windowsTaskSchedulerFolder;
            this.ConfigurationFilePath = configurationFilePath;
            this.ExecutorFilePath = executorFilePath;
        }

        public string WindowsTaskSchedulerFolder { get; }
        public string ConfigurationFilePath { get; }
        public string ExecutorFilePath { get; }

        /// <summary>
        /// Returns null when no associated task exists and throws MoreThanOneTask when duplicates
        /// exist; an existing task with an unsupported trigger raises IncompatibleTask from
        /// ConvertFromWinTask.
        /// </summary>
        public SyncTaskInfo GetTask()
        {
            try
            {
                List<Task> tasks = this.GetAllAssociatedTasks();
                if (tasks.Count > 1)
                {
                    throw new ScheduleServiceErrorException(
                        $"There are more than one task. Only one should remain.",
                        ScheduleServiceErrorReason.MoreThanOneTask);
                }

                if (tasks.Count == 0)
                {
                    return null;
                }

                Task task = tasks[0];
                return this.ConvertFromWinTask(task);
            }
            catch (ScheduleServiceErrorException)
            {
                // Rethrowing keeps specific reasons such as MoreThanOneTask and IncompatibleTask,
                // which the catch below would otherwise turn into Unexpected.
                throw;
            }
            catch (Exception)
            {
                // Other failures are reported as Unexpected without the original exception
                // attached.
                throw new ScheduleServiceErrorException(
                    $"Unexpected exception while trying to load associated task",
                    ScheduleServiceErrorReason.Unexpected);
            }
        }

        /// <summary>
        /// Deletes every associated task; when the folder is missing, the search returns an empty
        /// list, so the null folder is never used.
        /// </summary>
        public void RemoveTask()
        {
            try
            {
                TaskFolder folder = this.GetTaskFolder(allowCreate: false);
                // ToArray takes a snapshot so deletions do not disturb the enumeration.
                foreach (var task in this.GetAllAssociatedTasks().ToArray())
                {
                    // A task that vanishes between lookup and deletion throws here and is reported
                    // as Unexpected.
                    folder.DeleteTask(task.Name, exceptionOnNotExists: true);
                }
            }
            catch (Exception e)
            {
                throw new ScheduleServiceErrorException(
                    "An error occurred while removing task",
                    ScheduleServiceErrorReason.Unexpected,
                    e);
            }
        }

        /// <summary>
        /// Works in two phases: the first decides whether an existing task can be updated in place,
        /// the second builds and registers the definition.
        /// </summary>
        public void CreateTask(SyncTaskInfo syncTaskInfo)
        {
            Task associatedTask = null;
            try
            {
                List<Task> tasksList = this.GetAllAssociatedTasks();
                if (tasksList.Count > 1)
                {
                    // Duplicates are all removed, leaving associatedTask null so a new task is
                    // created.
                    this.RemoveTask();
                }
                else if (tasksList.Count > 0)
                {
                    // Called only to check compatibility: an incompatible task throws, is
                    // removed and leaves associatedTask null, so a fresh definition is
                    // built.
                    try
                    {
                        this.ConvertFromWinTask(tasksList[0]);
                        associatedTask = tasksList[0];
                    }
                    catch (ScheduleServiceErrorException)
                    {
                        this.RemoveTask();
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // Reusing the existing definition keeps its other settings, while triggers and
                // actions are replaced below.
                TaskDefinition taskDefinition = associatedTask != null
                    ? associatedTask.Definition
                    : TaskService.Instance.NewTask();

                // One trigger is added per schedule, matching ConvertFromWinTask's rule of exactly
                // one trigger.
                taskDefinition.Triggers.Clear();
                switch (syncTaskInfo.Trigger)
                {
                    case SyncTaskTrigger.OnLogon:
                        taskDefinition.Triggers.Add(new LogonTrigger() { UserId = WindowsIdentity.GetCurrent().Name });
                        break;
                    case SyncTaskTrigger.Daily:
                        // ExecuteAtTime must have a value here or .Value throws; a null Interval
                        // means every day, and Interval 3 means every third day at ExecuteAtTime's
                        // time.
                        taskDefinition.Triggers.Add(
                            new DailyTrigger((short)1)
                            {
                                DaysInterval = syncTaskInfo.Interval ?? 1,
                                StartBoundary = syncTaskInfo.ExecuteAtTime.Value,
                            });
                        break;
                    case SyncTaskTrigger.Weekly:
                        // DaysOfExecution must have a value; its flags are cast straight to
                        // DaysOfTheWeek, so the two enums' bit values must line up, and they
                        // replace the Sunday given to the constructor.
                        taskDefinition.Triggers.Add(
                            new WeeklyTrigger(DaysOfTheWeek.Sunday, (short)1)
                            {
                                WeeksInterval = syncTaskInfo.Interval ?? 1,
                                StartBoundary = syncTaskInfo.ExecuteAtTime.Value,
                                DaysOfWeek = (DaysOfTheWeek)syncTaskInfo.DaysOfExecution.Value
                            });
                        break;
                }

                taskDefinition.Actions.Clear();
                // The configuration path is wrapped in quotes so a path with spaces arrives as one
                // argument; GetAllAssociatedTasks strips those quotes again when matching.
                taskDefinition.Actions.Add(new ExecAction(this.ExecutorFilePath, EnsureQuoted(this.ConfigurationFilePath), null));

                TaskFolder folder = this.GetTaskFolder(allowCreate: true);

                // The task name is the configuration file name without its extension, so
                // "Nightly.CmpSync" gives "Nightly".
                string taskName = Path.GetFileNameWithoutExtension(this.ConfigurationFilePath);
                {
                    var originalTaskName = taskName;
                    if (associatedTask == null)
                    {
                        Task[] allTasks = folder.AllTasks.ToArray();
                        // A new task takes the first free name in the folder by appending a
                        // counter: "Nightly", then "Nightly1", then "Nightly2".
                        for (int i = 0; allTasks.Any(t => t.Name == taskName);)
                        {
                            taskName = originalTaskName + (++i);
                        }
                    }
                    else
                    {
                        // A reused task keeps its name, so registering under that name updates it
                        // in place.
                        taskName = associatedTask.Name;
                    }
                }

                if (syncTaskInfo.ExecutionType == SyncTaskExecutionType.RunOnlyIfUserLoggedOn)
                {
                    // Task will run only under currently logged on user account.
                    taskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;
                    folder.RegisterTaskDefinition(taskName, taskDefinition);
                }
                else
                {
                    try
                    {
                        // Stores the current user's credentials with the task so it can run while
                        // that user is logged off; a null password is sent as an empty string.
                        folder.RegisterTaskDefinition(
                        taskName,
                        taskDefinition,
                        TaskCreation.CreateOrUpdate,
                        WindowsIdentity.GetCurrent().Name,
                        SecureStringToString(syncTaskInfo.AccountPassword),
                        TaskLogonType.Password);
                    }
                    catch (COMException e)
                    {
                        // Password-related failures are reported as such; any other COMException is
                        // rethrown and reported as unexpected.
                        if (e.Message.ToUpper().Contains("HRESULT: 0x8007052E") || e.Message.ToLower().Contains("password"))
                        {
                            throw new ScheduleServiceErrorException(
                                "Password is incorrect",
                                ScheduleServiceErrorReason.PasswordIncorrect,
                                e);
                        }

                        throw;
                    }
                }
            }
            catch (ScheduleServiceErrorException)
            {
                // Keeps PasswordIncorrect and other specific reasons from being rewrapped as
                // Unexpected.
                throw;
            }
            catch (Exception e)
            {
                throw new ScheduleServiceErrorException(
                    $"An error occured while creation task",
                    ScheduleServiceErrorReason.Unexpected,
                    e);
            }
        }

        /// <summary>
        /// A task is compatible only with exactly one daily, weekly or logon trigger. Any logon
        /// type other than Password maps to RunOnlyIfUserLoggedOn, the stored password is never
        /// read back, and a logon trigger always yields RunOnlyIfUserLoggedOn.
        /// </summary>
        private SyncTaskInfo ConvertFromWinTask(Task winTask)
        {
            if (winTask.Definition.Triggers.Count != 1)
            {
                throw new ScheduleServiceErrorException(
                    $"Task triggers count is incompatible. Should be only one.",
                    ScheduleServiceErrorReason.IncompatibleTask);
            }

            Trigger trigger = winTask.Definition.Triggers[0];
            var syncTaskExecutionType = (winTask.Definition.Principal.LogonType == TaskLogonType.Password) ? SyncTaskExecutionType.RunIfUserLoggedOnAndNot : SyncTaskExecutionType.RunOnlyIfUserLoggedOn;

            switch (trigger.TriggerType)
            {
                case TaskTriggerType.Daily:
                    var dailyTrigger = (DailyTrigger)trigger;
                    return SyncTaskInfo.CreateDaily(dailyTrigger.StartBoundary, dailyTrigger.DaysInterval, syncTaskExecutionType, null);
                case TaskTriggerType.Weekly:
                    var weeklyTrigger = (WeeklyTrigger)trigger;
                    // The day flags are cast back the same way CreateTask casts them forward.
                    return SyncTaskInfo.CreateWeekly(weeklyTrigger.StartBoundary, weeklyTrigger.WeeksInterval, (SyncTaskDaysOfWeek)weeklyTrigger.DaysOfWeek, syncTaskExecutionType, null);
                case TaskTriggerType.Logon:
                    return SyncTaskInfo.CreateOnLogon();
                default:
                    throw new ScheduleServiceErrorException(
                        $"Task trigger type '{winTask.Definition.Triggers[0].TriggerType}'' is incompartible",
                        ScheduleServiceErrorReason.IncompatibleTask);
            }
        }

        /// <summary>
        /// Returns an empty list when the folder does not exist, and only the first action of each
        /// task is examined.
        /// </summary>
        private List<Task> GetAllAssociatedTasks()
        {
            List<Task> tasks = new List<Task>();
            TaskFolder folder = this.GetTaskFolder(allowCreate: false);
            if (folder == null)
            {
                return tasks;
            }

            foreach (var task in folder.AllTasks)
            {
                if (task.Definition.Actions.Count > 0 && task.Definition.Actions[0].ActionType == TaskActionType.Execute)
                {
                    // The as-cast guards against an Execute-type action that is not an ExecAction
                    // instance.
                    var execAction = task.Definition.Actions[0] as ExecAction;
                    if (execAction is null)
                    {
                        continue;
                    }

                    // Comparison is ordinal after quote stripping, so a quoted and an unquoted
                    // copy of the same path match, but a difference in letter case or any extra
                    // argument does not.
                    if (this.SamePath(execAction.Path, this.ExecutorFilePath) && this.SamePath(execAction.Arguments, this.ConfigurationFilePath))
                    {
                        tasks.Add(task);
                    }
                }
            }

            return tasks;
        }

        /// <summary>
        /// Returns null when allowCreate is false and either folder is missing. The Melnotro folder
        /// name is compared exactly, but the subfolder ignores case.
        /// </summary>
        private TaskFolder GetTaskFolder(bool allowCreate)
        {
            // The top folder is matched by exact name, while the subfolder below is matched
            // ignoring case.
            TaskFolder melnotroFolder =
                TaskService.Instance.RootFolder.SubFolders.FirstOrDefault(f => f.Name == Constants.MelnotroTasksFolderName);
            if (melnotroFolder == null)
            {
                if (allowCreate)
                {
                    melnotroFolder = TaskService.Instance.RootFolder.CreateFolder(Constants.MelnotroTasksFolderName, exceptionOnExists: false);
                }
                else
                {
                    return null;
                }
            }

            TaskFolder componentSyncFolder = melnotroFolder.SubFolders.FirstOrDefault(
                f => string.Equals(f.Name, this.WindowsTaskSchedulerFolder, StringComparison.InvariantCultureIgnoreCase));
            if (componentSyncFolder == null && allowCreate)
            {
                componentSyncFolder = melnotroFolder.CreateFolder(this.WindowsTaskSchedulerFolder, exceptionOnExists: false);
            }

            // Still null when the subfolder is missing and creation is not allowed.
            return componentSyncFolder;
        }

        private string EnsureQuoted(string str)
        {
            if (str is null)
            {
                return null;
            }

            // Strips every leading and trailing quote before wrapping, so an already quoted path
            // is not quoted twice.
            var unquotedStr = str.Trim(new[] { '"' });
            return '"' + unquotedStr + '"';
        }

        private bool SamePath(string path1, string path2)
        {
            // Only surrounding quote characters are ignored; spaces and letter case still count.
            return string.Equals(path1.Trim(new char[] { '"' }), path2.Trim(new char[] { '"' }), StringComparison.Ordinal);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private string SecureStringToString(SecureString secureString)
        {
            if (secureString == null)
            {
                return string.Empty;
            }

            IntPtr ptr = IntPtr.Zero;
            try
            {
                // The unmanaged copy is zeroed and freed in the finally block even if string
                // conversion throws.
                ptr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
