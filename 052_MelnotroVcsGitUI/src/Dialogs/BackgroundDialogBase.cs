/*
 * Shows a window modally on its own STA thread so the caller's thread is not blocked, then ends it
 * from the caller by setting IsCanceled on the shared view model through the dialog thread's
 * dispatcher. Show does nothing while a thread is recorded, and Close clears that record so Show
 * can start again. The dialogReady event orders the two: it is set only after the window exists
 * and is bound, and Close waits on it before dispatching.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using System;
using System.Threading;
using System.Windows.Threading;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    public abstract class BackgroundDialogBase
    {
        private readonly Func<IWindow> viewFactory;
        private readonly IProgressMonitorViewModel viewModel;
        private Thread dialogThread;
        private readonly ManualResetEventSlim dialogReady = new ManualResetEventSlim(false);

        public BackgroundDialogBase(Func<IWindow> viewFactory, IProgressMonitorViewModel viewModel)
        {
            this.viewFactory = viewFactory;
            this.viewModel = viewModel;
        }

        public void Show()
        {
            if (dialogThread != null)
            {
                return;
            }

            this.dialogReady.Reset();
            this.dialogThread = new Thread(() =>
            {
                var window = this.viewFactory.Invoke();
                window.DataContext = this.viewModel;
                this.dialogReady.Set();
                window.ShowDialog();
            });
            // WPF windows must be created on a single-threaded apartment thread.
            this.dialogThread.SetApartmentState(ApartmentState.STA);
            // A foreground thread keeps the process alive while the dialog is open.
            this.dialogThread.IsBackground = false;
            this.dialogThread.Start();
        }

        public void Close()
        {
            if (dialogThread != null)
            {
                // If the flag is already set, nothing is dispatched and only the thread record is
                // cleared.
                if (!viewModel.IsCanceled)
                {
                    // Dispatcher.FromThread returns null until the thread has created its
                    // dispatcher, which happens when the window is built, so the wait must come
                    // first.
                    this.dialogReady.Wait();
                    Dispatcher.FromThread(dialogThread).Invoke(() => this.viewModel.IsCanceled = true);
                }
                dialogThread = null;
            }
        }
    }
}
