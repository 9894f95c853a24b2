/*
 * Base for view models that load one result asynchronously and expose progress as a LoaderState
 * with derived flags for binding. The result task sits in a Lazy, so it is created on the first
 * LoadAsync or GetTask call and shared after that. LoadAsync sets Loading, awaits the task, hands
 * the value to OnLoaded and raises Loaded. On failure it stores the error text and calls OnError,
 * and when a creator function is known it replaces the Lazy so the next call starts a fresh task.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public abstract class LoaderViewModelBase<TResult> : NotifyPropertyChangedBase
    {
        private readonly Func<Task<TResult>> resultTaskCreator;
        private Lazy<Task<TResult>> lazyResultTask;
        private LoaderState state;
        private bool hasResult;
        private string errorText;

        public event EventHandler Loaded;

        /// <summary>
        /// OnLoaded runs here inside the base constructor, before any derived constructor body, so
        /// an override must not rely on state those bodies set.
        /// </summary>
        public LoaderViewModelBase(TResult result) : this(()=>Task.FromResult(result))
        {
            State = LoaderState.Ready;
            OnLoaded(result);
        }

        /// <summary>
        /// The creator is kept so that a failed load can build a new Lazy and retry with a new
        /// task.
        /// </summary>
        public LoaderViewModelBase(Func<Task<TResult>> resultTaskCreator) : this(new Lazy<Task<TResult>>(resultTaskCreator))
        {
            this.resultTaskCreator = resultTaskCreator;
        }

        public LoaderViewModelBase(Lazy<Task<TResult>> lazyResultTask)
        {
            this.lazyResultTask = lazyResultTask;
        }

        public LoaderState State

        {
            get
            {
                return this.state;
            }
            protected set

            {
                // The derived flags are computed from State, so each is notified together with it.
                SetAndNotifyChangedProperties(
                    ref this.state,
                    value,
                    nameof(State),
                    nameof(IsLoading),
                    nameof(IsReady),
                    nameof(IsError),
                    nameof(IsReadyOrError));
            }
        }

        /// <summary>
        /// LoadingContinuesManually also counts as loading, so bindings keep showing progress after
        /// the awaited task has finished.
        /// </summary>
        public bool IsLoading => State == LoaderState.Loading || State == LoaderState.LoadingContinuesManually;

        public bool IsError => State == LoaderState.Error;

        public bool IsReady => State == LoaderState.Ready;

        public bool IsReadyOrError => IsReady || IsError;

        public string ErrorText
        {
            get
            {
                return errorText;
            }
            protected set
            {
                Set(ref errorText, value);
            }
        }

        public bool HasResult
        {
            get
            {
                return hasResult;
            }
            protected set
            {
                Set(ref hasResult, value);
            }
        }

        protected abstract void OnLoaded(TResult result);

        public async Task LoadAsync()
        {
            // Loading again after success does nothing; after an error it retries with a new task
            // when a creator was given, else it awaits the same cached task.
            if (IsReady)
            {
                return;
            }

            try
            {
                State = LoaderState.Loading;
                OnStartLoading();
                var result = await lazyResultTask.Value.ConfigureAwait(true);
                OnLoaded(result);
                // Loaded fires before the finally block sets Ready, so handlers still see
                // IsLoading as true.
                Loaded?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                State = LoaderState.Error;
                ErrorText = ex.GetErrorMessage();
                if (resultTaskCreator != null)
                    lazyResultTask = new Lazy<Task<TResult>>(resultTaskCreator);
                OnError(ex);
            }
            finally
            {
                // A subclass that switches to LoadingContinuesManually, for example in OnLoaded,
                // keeps that state until it changes State itself.
                if (State != LoaderState.Error && State != LoaderState.LoadingContinuesManually)
                {
                    State = LoaderState.Ready;
                }
            }
        }

        /// <summary>
        /// Fire-and-forget entry point. It skips only a call made while State is Loading, and
        /// LoadAsync returns early when already Ready.
        /// </summary>
        public async void Start()
        {
            if (State == LoaderState.Loading)
            {
                return;
            }

            await LoadAsync().ConfigureAwait(true);
        }

        /// <summary>
        /// Forces creation of the lazy task without changing State or calling OnLoaded.
        /// </summary>
        public Task GetTask()
        {
            return lazyResultTask.Value;
        }

        protected virtual void OnStartLoading()
        {            
        }
        protected virtual void OnError(Exception ex)
        {            
        }
    }
}
