using System;
using DXP;
using VaultExplorer.Common.Enums;

namespace VaultExplorer.Common.Enums
{
    /// <summary>
    /// What a user may do with a vault task from a request list.
    /// </summary>
    public enum TaskActionType
    {
        None,
        Start,
        Approve,
        Reject,
        Decline
    }
}

namespace VaultExplorer.Common.Utils
{
    public static class ActionTypeHelper
    {
        /// <summary>
        /// The caption of an action, as the request grids show it.
        /// </summary>
        public static string GetActionName(TaskActionType actionType)
        {
            return actionType == TaskActionType.None ? string.Empty : actionType.ToString();
        }
    }
}

namespace VaultExplorer.Common.Classes
{
    /// <summary>
    /// A vault life-cycle request task as the request lists show it: the fields are read from the
    /// task once, when the row is made.
    /// </summary>
    public abstract class TaskLifeCycleRequestsBase
    {
        protected TaskLifeCycleRequestsBase(IEDMS_TaskLifeCycleRequestExt task)
        {
            Task = task ?? throw new ArgumentNullException(nameof(task));
            Guid = task.GetGUID();
            Description = task.GetDescription();
            Folder = task.GetFolderHRID();
            ItemHrid = task.GetItemHRID();
            Transition = task.GetTransitionHRID();
            Status = task.GetTaskStateHRID();
            CreatedBy = task.GetCreatedByName();
            CreatedAt = FormatDate(task.GetCreatedAt());
            ProcessedBy = task.GetLastModifiedByName();
            ProcessedAt = FormatDate(task.GetLastModifiedAt());
        }

        public IEDMS_TaskLifeCycleRequestExt Task { get; }

        public string Guid { get; }
        public string Description { get; protected set; }
        public string Folder { get; protected set; }
        public string ItemHrid { get; protected set; }
        public string Transition { get; protected set; }
        public string Status { get; protected set; }
        public string CreatedBy { get; protected set; }
        public string CreatedAt { get; protected set; }
        public string ProcessedBy { get; protected set; }
        public string ProcessedAt { get; protected set; }
        public string ActionForward { get; protected set; }
        public string ActionBackward { get; protected set; }

        /// <summary>
        /// Task times come as OLE automation dates; zero means not set.
        /// </summary>
        protected static string FormatDate(double oleDate)
        {
            return oleDate <= 0 ? string.Empty : DateTime.FromOADate(oleDate).ToString("g");
        }
    }
}
