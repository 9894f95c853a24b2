/*
 * Turns cross-select notifications into a running set of selected part designators and passes that
 * set to a callback. Lock-begin and lock-end codes bracket batches, which can nest through a depth
 * counter. Notifications that arrive inside a batch are snapshotted and applied together when the
 * outermost end arrives; outside a batch, each is applied at once. When GetIsTargetVisible reports
 * false, a copy of the set is held back until OnTargetVisibilityCouldChanged runs while the target
 * is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.Edp.Classes;
using DevExpress.Mvvm.Native;
using EDP.Common.Notifications;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    /// <summary>
    /// Like SELECTION_NOTIFICATION_LOCK_BEGIN/SELECTION_NOTIFICATION_LOCK_END,
    /// but handles only selection and has separate target-source processing info
    /// </summary>
    class CrossSelectionHandler
    {
        /// <summary>
        /// Matched against the notification's code cast to uint; any other code is ignored.
        /// </summary>
        private const uint SelectionNotificationCode = 300;
        private const uint SelectionLockBeginCode = 310;
        private const uint SelectionLockEndCode = 320;

        private readonly Action<IEnumerable<string>> applySelectionsDesignators;
        /// <summary>
        /// Persists across Apply calls, so each delivery sends the whole current selection;
        /// ClearExisting resets it.
        /// </summary>
        private readonly HashSet<string> currentSelectionDesignators = new HashSet<string>();

        public CrossSelectionHandler(Action<IEnumerable<string>> applySelectionsDesignators)
        {
            this.applySelectionsDesignators = applySelectionsDesignators;
        }

        /// <summary>
        /// Set only for the duration of the callback and reset in finally, even if the callback
        /// throws.
        /// </summary>
        public bool IsProcessingNow { get; private set; }

        /// <summary>
        /// When this is null, the target is treated as visible.
        /// </summary>
        public Func<bool> GetIsTargetVisible { get; set; }

        // visibility state could change on other events, e.g. SHEET_ACTIVATED
        // so you have to call this method on it along with your own tracking events
        public void OnTargetVisibilityCouldChanged()
        {
            // Does nothing unless a selection is waiting; if the target is still hidden, the
            // selection is held again.
            if (delayedSelectionDesignators != null)
                OnNeedSelect(delayedSelectionDesignators);
        }

        private int currentBatchDepth;
        private readonly List<NotificationSnapshot> batchCollected = new List<NotificationSnapshot>();
        /// <summary>
        /// Non-null only while a selection waits for the target; holds a copy, not the live set.
        /// </summary>
        private IList<string> delayedSelectionDesignators;

        /// <summary>
        /// State is read once on arrival, so a batch applies what each notification reported at
        /// that moment.
        /// </summary>
        private class NotificationSnapshot
        {
            public NotificationSnapshot(IFastCrossSelectNotification source)
            {
                ClearExisting      = source.GetState_ClearExisting();
                SelectionState     = source.GetState_SelectionState();
                ObjectType         = source.GetState_ObjectType();
                ObjectDesignator   = source.GetState_ObjectDesignator();
            }

            public bool   ClearExisting { get; }
            public bool   SelectionState { get; }
            public string ObjectType { get; }
            public string ObjectDesignator { get; }
        }

        public void OnNotification(IFastCrossSelectNotification notification)
        {
            switch ((uint) notification.GetCode())
            {
            case SelectionLockBeginCode:
                currentBatchDepth++;
                break;

            case SelectionLockEndCode:
                // An end without a matching begin is ignored, so depth never goes below zero; for
                // begin, begin, end, end the batch is applied on the second end.
                if (currentBatchDepth > 0)
                {
                    currentBatchDepth--;
                    if (currentBatchDepth == 0)
                    {
                        Apply(batchCollected);
                        batchCollected.Clear();
                    }
                }

                break;

            case SelectionNotificationCode:
                if (currentBatchDepth == 0)
                    Apply(new NotificationSnapshot(notification).YieldToArray());
                else
                    batchCollected.Add(new NotificationSnapshot(notification));
                break;
            }
        }

        private static IEnumerable<string> GetDesignators(NotificationSnapshot notification)
        {
            // Objects other than Part yield nothing, so they neither add to nor remove from the
            // selection.
            if (notification.ObjectType != "Part")
                yield break;

            yield return notification.ObjectDesignator;
        }

        private void Apply(IList<NotificationSnapshot> notifications)
        {
            // The clear happens before any item is applied: with {X} selected, the batch [select
            // A, ClearExisting+select B] gives {A, B}.
            if (notifications.Any(n => n.ClearExisting))
                currentSelectionDesignators.Clear();

            foreach (var notification in notifications)
            {
                if (notification.SelectionState)
                {
                    var designators = GetDesignators(notification);
                    currentSelectionDesignators.AddRange(designators);
                }
                else
                {
                    // For a non-Part deselect this is null, and removing null from the set just
                    // returns false.
                    var designator = GetDesignators(notification).FirstOrDefault();
                    currentSelectionDesignators.Remove(designator);
                }
            }

            OnNeedSelect(currentSelectionDesignators);
        }

        private void OnNeedSelect(IEnumerable<string> designators)
        {
            // Hidden target: the set is copied because the live set keeps changing with later
            // notifications.
            if (GetIsTargetVisible?.Invoke() ?? true)
            {
                IsProcessingNow = true;
                try
                {
                    applySelectionsDesignators(designators);
                }
                finally
                {
                    IsProcessingNow = false;
                }

                // Cleared only after a delivery, so a held selection survives until the target is
                // visible.
                delayedSelectionDesignators = null;
            }
            else
            {
                // delay until it becomes visible again
                delayedSelectionDesignators = designators.ToList();
            }
        }
    }
}
