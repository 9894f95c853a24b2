using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// A value loaded in the background the first time it is read; PropertyChanged tells when it arrives.
    /// </summary>
    public class LazyProperty<T> : NotifyPropertyChangedBase
    {
        private readonly Func<CancellationToken, Task<T>> loader;
        private CancellationTokenSource cancellation;
        private T value;
        private bool isLoaded;
        private bool isLoading;

        public LazyProperty(Func<CancellationToken, Task<T>> loader)
        {
            this.loader = loader ?? throw new ArgumentNullException(nameof(loader));
        }

        public T Value
        {
            get
            {
                if (!isLoaded && !isLoading)
                    AsyncTaskRunner.RunAsync(LoadAsync);
                return value;
            }
        }

        public bool IsLoading
        {
            get => isLoading;
            private set => Set(ref isLoading, value);
        }

        /// <summary>Loads the value again now, whether or not it was read before.</summary>
        public void ForceReload()
        {
            cancellation?.Cancel();
            isLoaded = false;
            AsyncTaskRunner.RunAsync(LoadAsync);
        }

        /// <summary>Drops the loaded value; the next read loads it again.</summary>
        public void Reset()
        {
            cancellation?.Cancel();
            isLoaded = false;
            OnPropertyChanged(nameof(Value));
        }

        private async Task LoadAsync()
        {
            cancellation = new CancellationTokenSource();
            var token = cancellation.Token;
            IsLoading = true;
            try
            {
                var result = await loader(token);
                if (token.IsCancellationRequested)
                    return;
                value = result;
                isLoaded = true;
                OnPropertyChanged(nameof(Value));
            }
            finally
            {
                IsLoading = false;
            }
        }
    }

    /// <summary>Starts background work whose failures are only traced.</summary>
    public static class AsyncTaskRunner
    {
        public static async void RunAsync(Func<Task> action)
        {
            try
            {
                await action();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
            }
        }
    }
}
