/*
 * Batches change notifications. Callers bracket work between Begin and End, which may nest, and
 * report each change through OnOccurred. Outside a batch, OnOccurred raises Ended at once. Inside
 * one, it only sets a flag, and the outermost End raises Ended a single time if any change was
 * reported, then runs the actions queued through InvokeOnceEnded. StateChanged reports only the
 * Began and Ended transitions of the outermost pair, and every End must follow a matching Begin.
 */
namespace Melnotro.ActiveBOM.Server.Common
{
    using System;
    using TryFinally = Melnotro.Controls.Wpf.TryFinally;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using BOM;

    public class UpdatingEventArgs : EventArgs
    {
        public UpdatingEventArgs(UpdatingAction action)
        {
            Action = action;
        }

        public UpdatingAction Action { get; }
    }

    public class BeginEndUpdate<TContext> : IUpdatingController
    {
        private readonly TContext context;

        /// <summary>
        /// Actions queued while a batch is open. Because this is a set, an action equal to one
        /// already queued is stored once and so runs once.
        /// </summary>
        private readonly HashSet<object> differedActions = new HashSet<object>();

        private bool needsUpdating;

        /// <summary>
        /// Nesting depth, where zero means no batch is open; Begin, Begin, End, End moves it 1, 2,
        /// 1, 0.
        /// </summary>
        private int updateCount;

        public BeginEndUpdate(TContext context, EventHandler onEnded)
        {
            this.context = context;

            this.Ended += onEnded;
        }

        public void Begin()
        {
            updateCount++;

            if (1 == updateCount)
            {
                // Only the outermost Begin starts a new batch; a nested Begin keeps the changes
                // noted earlier in the same batch.
                needsUpdating = false;
                StateChanged?.Invoke(this, new UpdatingEventArgs(UpdatingAction.Began));
            }
        }

        public void End()
        {
            // An End without a Begin throws instead of letting the depth go negative.
            if (updateCount <= 0)
            {
                throw new InvalidOperationException("There was no paired Begin updating this End updating invocation.");
            }

            // The depth is lowered only after Ended and the queued actions have run. While they
            // run, IsPerformingNow is still true, so a call to InvokeOnceEnded from inside them is
            // added to the set instead of running at once.
            var newUpdateCount = updateCount - 1;

            if (0 == newUpdateCount)
            {
                // For example, Begin, Begin, OnOccurred, OnOccurred, End, End raises Ended once,
                // at the second End.
                if (needsUpdating)
                {
                    needsUpdating = false;
                    Ended?.Invoke(this, EventArgs.Empty);
                }

                foreach (var action in differedActions.PeakWhileNotEmpty())
                {
                    InvokeAction(action);
                }

                differedActions.Clear();
            }

            updateCount = newUpdateCount;

            if (0 == updateCount)
            {
                StateChanged?.Invoke(this, new UpdatingEventArgs(UpdatingAction.Ended));
            }
        }

        public IDisposable BeginEnd()
        {
            return new TryFinally(Begin, End);
        }

        public void OnOccurred()
        {
            if (updateCount == 0)
            {
                Ended?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                needsUpdating = true;
            }
        }

        public event EventHandler<UpdatingEventArgs> StateChanged;

        public bool IsPerformingNow
        {
            get { return updateCount > 0; }
        }

        public event EventHandler Ended;

        public void InvokeOnceEnded(Action action)
        {
            StoreOrInvoke(action);
        }

        public void InvokeOnceEnded(Action<TContext> action)
        {
            StoreOrInvoke(action);
        }

        private void StoreOrInvoke(object action)
        {
            if (IsPerformingNow)
            {
                differedActions.Add(action);
            }
            else
            {
                InvokeAction(action);
            }
        }

        private void InvokeAction(object action)
        {
            {
                var resultAsAction = action as Action;

                if (resultAsAction != null)
                {
                    resultAsAction();
                    return;
                }
            }

            {
                var resultAsContext = action as Action<TContext>;

                if (resultAsContext != null)
                {
                    resultAsContext(context);
                    return;
                }
            }

            // Only the two InvokeOnceEnded overloads feed this method, so reaching here means the
            // object matched neither delegate type.
            throw new InvalidOperationException();
        }
    }
}
