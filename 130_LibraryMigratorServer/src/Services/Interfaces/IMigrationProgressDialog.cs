/*
 * Progress window used by the runner: Show with the item total, then overall and per-entity status
 * updates, then Close. Cancelled fires when the user asks to stop.
 */
using System;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationProgressDialog
    {
        #region Public events

        event EventHandler<EventArgs> Cancelled;

        #endregion Public events

        #region Public methods

        void Show(int totalComponents);

        void UpdateEntityStatus(string entityStatus);

        void UpdateOverallStatus(string status, int processedComponents);

        void Close();

        #endregion Public methods
    }
}
