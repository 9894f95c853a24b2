/*
 * Layers view contracts: every view has a DataContext, dialog views add ShowDialog, Close and a
 * nullable DialogResult, and both migration views add a ViewLoaded event.
 */
using System;

namespace LibraryMigrator.Server.ViewModels.Interfaces.Views
{
    public interface IBaseView
    {
        object DataContext { get; set; }
    }

    public interface IDialogView : IBaseView
    {
        bool? ShowDialog();

        void Close();

        bool? DialogResult { get; set; }
    }

    public interface ISimpleMigrationView : IDialogView, IBaseView
    {
        event EventHandler<EventArgs> ViewLoaded;
    }

    public interface IAdvancedMigrationView : IBaseView
    {
        event EventHandler<EventArgs> ViewLoaded;
    }
}
