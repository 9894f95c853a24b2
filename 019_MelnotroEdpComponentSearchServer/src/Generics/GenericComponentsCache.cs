using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.GenericComponents.Contracts.Filters;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Generics
{
    /// <inheritdoc />
    public class GenericComponentsCache : IGenericComponentsCache
    {
        /// <summary>
        /// Task used to notify parts that are waiting for templates and filters loading.
        /// </summary>
        private TaskCompletionSource<object> taskSource;

        /// <summary>
        /// Determines whether loading finished with exception or not.
        /// </summary>
        private Exception exception;

        /// <inheritdoc />
        public bool IsAvailable { get; private set; }

        /// <inheritdoc />
        public bool IsLoading { get; private set; }

        /// <inheritdoc />
        public Task LoadingTask => taskSource.Task;

        /// <inheritdoc />
        public bool IsError => exception != null;

        /// <inheritdoc />
        public string ErrorMessage => exception.Message;

        /// <inheritdoc />
        public IReadOnlyCollection<IGenericComponentTemplateInfo> Templates { get; private set; }

        /// <inheritdoc />
        public IReadOnlyDictionary<string, IReadOnlyCollection<Filter>> Filters { get; private set; }

        /// <inheritdoc/>
        public GenericComponentsCache()
        {
            // The task starts completed, so awaiting LoadingTask before any load returns at once.
            taskSource = new TaskCompletionSource<object>();
            taskSource.TrySetResult(null);
        }

        /// <inheritdoc/>
        public void SetAvailable(bool isAvailable)
        {
            // Becoming available keeps the current data; becoming unavailable clears it and
            // releases any waiters.
            IsAvailable = isAvailable;
            if (isAvailable)
            {
                return;
            }

            Templates = null;
            Filters = null;
            exception = null;
            // TrySetResult is used because the task may already be complete; a second completion
            // is then ignored.
            taskSource.TrySetResult(null);
            IsLoading = false;
        }

        /// <inheritdoc/>
        public void StartLoading()
        {
            Templates = null;
            Filters = null;
            exception = null;
            // A fresh task per load unless one is still pending: waiters that read LoadingTask
            // earlier then hold either the previous, already finished task or the shared pending one.
            if (taskSource.Task.IsCompleted)
            {
                taskSource = new TaskCompletionSource<object>();
            }
            IsLoading = true;
        }

        /// <inheritdoc/>
        public void FinishLoading(
            IReadOnlyCollection<IGenericComponentTemplateInfo> templates,
            IReadOnlyDictionary<string, IReadOnlyCollection<Filter>> filters)
        {
            Templates = templates;
            Filters = filters;
            exception = null;
            taskSource.TrySetResult(null);
            IsLoading = false;
        }

        /// <inheritdoc/>
        public void ErrorLoading(Exception ex)
        {
            // Waiters on LoadingTask see the exception, and IsError is true until the next load or
            // reset.
            Templates = null;
            Filters = null;
            exception = ex;
            // ErrorMessage throws a NullReferenceException when no error is stored, so check
            // IsError first.
            taskSource.TrySetException(ex);
            IsLoading = false;
        }
    }
}
