using System;
using System.Threading;

namespace ComponentSync.Core.Execution
{
	/// <summary>
	/// Used to synchronize (import) data obtained from one or more data sources of a synchronization configuration into the destination PLM database.
	/// </summary>
	public interface ISynchronizationExecutor
	{
		/// <summary>
		/// Executes the synchronization job and returns <see cref="SynchronizationResult"/> containing execution results.
		/// May report progress through <see cref="Progress"/> event during the import and may be terminated by <see cref="CancellationTokenSourceIfSupported"/> from outside. 
		/// </summary>
		SynchronizationResult Execute();

		/// <summary>
		/// Returns <see cref="CancellationTokenSource"/> or null if not supported.
		/// Can be used to observe for cancellation through <see cref="CancellationToken"/> and request cancellation of this executor.
		/// </summary>
		CancellationTokenSource CancellationTokenSourceIfSupported { get; }

		/// <summary>
		/// Name of the NLog logger which is used by this executor.
		/// </summary>
		string NLogLoggerName { get; }

		/// <summary>
		/// Event raised to report execution progress during execution of <see cref="Execute"/>.
		/// </summary>
		event EventHandler<SynchronizationProgressEventArgs> Progress;
	}
}
