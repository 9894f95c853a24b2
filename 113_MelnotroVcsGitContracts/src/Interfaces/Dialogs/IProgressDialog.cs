/*
 * Disposable progress dialog with a progress view model to update, a settable title and Show.
 */
using System;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface IProgressDialog : IDisposable
    {
        IProgressMonitorViewModel ViewModel { get; }

        string Title { get; set; }

        void Show();
    }
}
