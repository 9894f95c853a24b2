using System;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// The result of one update step.
    /// </summary>
    public sealed class UpdateResult : IUpdateResult
    {
        private UpdateResult(Exception error, bool itemsChanged)
        {
            Error = error;
            ItemsChanged = itemsChanged;
        }

        public bool Success => Error == null;

        public Exception Error { get; }

        public bool ItemsChanged { get; }

        /// <param name="notify">Whether the step changed items (listeners are to be told).</param>
        public static IUpdateResult Succeeded(bool notify = true)
        {
            return new UpdateResult(null, notify);
        }

        public static IUpdateResult Failed(Exception error)
        {
            return new UpdateResult(error, false);
        }
    }
}
