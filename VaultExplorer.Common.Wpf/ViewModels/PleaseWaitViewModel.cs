using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// A long operation shown in a wait window: its progress, and a cancel the operation watches.
    /// </summary>
    public abstract class PleaseWaitViewModel : NotifyPropertyChangedBase
    {
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        private string progressMessage;
        private int progressValue;
        private int progressMaxValue = 100;

        public string ProgressMessage { get => progressMessage; set => Set(ref progressMessage, value); }
        public int ProgressValue { get => progressValue; set => Set(ref progressValue, value); }
        public int ProgressMaxValue { get => progressMaxValue; set => Set(ref progressMaxValue, value); }

        /// <summary>The dispatcher of the thread that made the operation (the wait window's).</summary>
        public Dispatcher UiDispatcher { get; protected set; } = Dispatcher.CurrentDispatcher;

        public CancellationToken CancellationToken => cancellation.Token;
        public bool IsCancelled => cancellation.IsCancellationRequested;

        /// <summary>Runs the operation (the wait window calls it when shown).</summary>
        public Task Start() => OnStart();

        public void Cancel() => cancellation.Cancel();

        protected abstract Task OnStart();
    }
}
