/*
 * The outcome of a synchronization, as one of two shared instances, Success and WithErrors; the
 * private constructor allows no others.
 */
namespace ComponentSync.Core.Execution
{
    public class SynchronizationResult
    {
        private SynchronizationResult(bool errorsOccured)
        {
            ErrorsOccured = errorsOccured;
        }

        public static SynchronizationResult Success { get; } = new SynchronizationResult(errorsOccured: false);

        public static SynchronizationResult WithErrors { get; } = new SynchronizationResult(errorsOccured: true);

        public bool ErrorsOccured { get; }
    }
}
