/*
 * Runs asynchronous work against one shared cancellation token and lets callers cancel everything
 * started so far. Execute passes the current token to the delegate. Cancel signals that token,
 * disposes its source and creates a new pair, so only work started after Cancel gets the new,
 * uncancelled token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LibraryMigrator.Server.Core
{
    public class CancellableTaskExecutor
    {
        #region Private fields

        private CancellationTokenSource cts;
        private CancellationToken token;

        #endregion Private fields

        #region Public constructors

        public CancellableTaskExecutor()
        {
            CreateSourceAndToken();
        }

        #endregion Public constructors

        #region Public methods

        public Task Execute(Func<CancellationToken, Task> action)
        {
            return action(token);
        }

        public void Cancel()
        {
            cts.Cancel();
            cts.Dispose();

            CreateSourceAndToken();
        }

        /// <summary>
        /// Called by the constructor and after every cancel, so cts and token always belong
        /// together.
        /// </summary>
        private void CreateSourceAndToken()
        {
            cts = new CancellationTokenSource();
            token = cts.Token;
        }

        #endregion Public methods
    }
}
