/*
 * Declares the events for a where-used load: start, finish, their separate notification variants,
 * and a failure event that carries ResultsEventArgs. Each event is raised through its own
 * protected method, which does nothing when no handler is subscribed.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
    using System;
    using System.Windows.Controls;
    using VaultExplorer.Common.EventArguments;

    internal class WhereUsedEventDeliver
    {
        public event Action OnLoadStart;
        public event Action OnLoadStartNotification;
        public event Action OnLoadFinished;
        public event Action OnLoadFinishNotification;
        public event EventHandler<ResultsEventArgs> OnDataFailedToRetrieveData;

        protected void RaiseLoadStart()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null reference; the other raise methods follow the same
            // pattern.
            var continuation = OnLoadStart;
            if (continuation != null) continuation.Invoke();
        }

        protected void RaiseLoadStartNotification()
        {
            var continuation = OnLoadStartNotification;
            if (continuation != null) continuation.Invoke();
        }

        protected void RaiseLoadFinished()
        {
            var continuation = OnLoadFinished;
            if (continuation != null) continuation.Invoke();
        }

        protected void RaiseLoadFinishedNotification()
        {
            var continuation = OnLoadFinishNotification;
            if (continuation != null) continuation.Invoke();
        }

        protected void RaiseFailedToRetrieveData(object sender, ResultsEventArgs eventArgs)
        {
            var continuation = OnDataFailedToRetrieveData;
            // Passes through the caller's sender rather than this object, so subscribers see the
            // original source of the failure.
            if (continuation != null) continuation(sender, eventArgs);
        }
    }
}
