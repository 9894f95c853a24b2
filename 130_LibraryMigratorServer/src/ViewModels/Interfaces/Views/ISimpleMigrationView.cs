/*
 * View side of the simple-migration dialog. It raises ViewLoaded, which SimpleMigrationDialog uses
 * to call Prepare, holds the data context, and shows itself modally, returning a nullable dialog
 * result.
 */
using LibraryMigrator.Server.Models;
using System;

namespace LibraryMigrator.Server.ViewModels.Interfaces.Views
{
    public interface ISimpleMigrationView
    {
        #region Public events

        event EventHandler<EventArgs> ViewLoaded;

        #endregion

        #region Public properties

        object DataContext { get; set; }

        #endregion

        #region Public methods

        bool? ShowDialog();

        #endregion
    }
}
