namespace Plugins.ApprovalRequests.Wpf.Common
{
    using System;

    using DXP;

    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.Enums;
    using VaultExplorer.Common.Utils;

    /// <summary>
    /// The approval requests wrapper.
    /// </summary>
    public class ApprovalRequestsWrapper : TaskLifeCycleRequestsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApprovalRequestsWrapper"/> class. 
        /// </summary>
        /// <param name="loopTask">The loop task.</param>
        public ApprovalRequestsWrapper(IEDMS_TaskLifeCycleRequestExt loopTask)
            : base(loopTask)
        {
            // The kinds must be set before the texts below, because the texts are derived from
            // them.
            ActionKindForward = GetActionKindForward();
            ActionKindBackward = GetActionKindBackward();
            ActionForward = GetActionKindText(ActionKindForward);
            ActionBackward = GetActionKindText(ActionKindBackward);
        }

        /// <summary>
        /// Gets or sets the action kind up.
        /// </summary>
        public TaskActionType ActionKindForward { get; private set; }

        /// <summary>
        /// Gets or sets the action kind down.
        /// </summary>
        public TaskActionType ActionKindBackward { get; private set; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public System.Windows.Media.ImageSource Image { get; set; }

        /// <summary>
        /// Gets the action kind up.
        /// </summary>
        /// <returns>A value of TaskActionType.</returns>
        private TaskActionType GetActionKindForward()
        {
            TTaskUserActionTypeSet actionTypes = IEDMS_TaskBaseExtHelper.GetUserActionTypes(Task);
            // Approve is offered forward only when the task's object id is not the
            // inaccessible-revision marker; otherwise Start is checked next, so an inaccessible
            // revision with both rights yields Start or None.
            if (actionTypes.Contains(TTaskUserActionType.uattApprove) &&
                !string.Equals(Task.GetObjectHRID(), @"<Inaccessible revision>"))
            {
                return TaskActionType.Approve;
            }

            // With neither Approve nor Start available the forward column stays None and shows
            // empty text.
            return actionTypes.Contains(TTaskUserActionType.uattStart) ? TaskActionType.Start : TaskActionType.None;
        }

        /// <summary>
        /// Gets the action kind down.
        /// </summary>
        /// <returns>
        /// A value of TaskActionType.
        /// </returns>
        private TaskActionType GetActionKindBackward()
        {
            TTaskUserActionTypeSet actionTypes = IEDMS_TaskBaseExtHelper.GetUserActionTypes(Task);
            // Reject is offered whenever Approve is in the user's set, even when the revision is
            // inaccessible and forward Approve was withheld.
            if (actionTypes.Contains(TTaskUserActionType.uattApprove))
            {
                return TaskActionType.Reject;
            }

            // Decline follows only when Approve is absent and Deny is present; Approve takes
            // precedence.
            return actionTypes.Contains(TTaskUserActionType.uattDeny) ? TaskActionType.Decline : TaskActionType.None;
        }

        /// <summary>
        /// Gets the action kind text.
        /// </summary>
        /// <param name="actionKind">
        /// The action kind.
        /// </param>
        /// <returns>
        /// A <see cref="string"/>.
        /// </returns>
        private string GetActionKindText(TaskActionType actionKind)
        {
            // None maps to an empty caption so the grid cell stays blank rather than showing a
            // name.
            if (actionKind == TaskActionType.None)
            {
                return string.Empty;
            }

            return ActionTypeHelper.GetActionName(actionKind);
        }
    }
}
