using System.ComponentModel;
using System.IO;

namespace System.Diagnostics {
	/// <summary>
	/// Provides extensions to <see cref="System.Exception"/>
	/// </summary>
	public static class ExceptionExtensions {

		/// <summary>
		/// Checks if the exception passed is probably caused by a <see cref="Process.Start"/> failure.
		/// The common exceptions thrown are <see cref="IOException"/> and <see cref="Win32Exception"/>
		/// </summary>
		/// <param name="e">The exception being tested</param>
		/// <returns>true if e is probably a process launch exception</returns>
		public static bool IsProcessStartException(this Exception e) {
			// Heuristic only: any IOException matches, including file errors that have nothing to
			// do with starting a process.
			return e is IOException || e is Win32Exception;
		}
	}
}
