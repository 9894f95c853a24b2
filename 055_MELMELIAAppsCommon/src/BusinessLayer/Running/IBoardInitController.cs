using System;
using MELMELIA.Hwif;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	/// <summary>
	/// Runs the board initialisation functions and exposes their output. Completed and Aborted each
	/// report one way a run can end.
	/// </summary>
	public interface IBoardInitController : IOutputSource
	{
		/// <summary>
		/// Indicates that a board initialisation function has completed successfully.
		/// </summary>
		event EventHandler Completed;

		/// <summary>
		/// Indicates that a board initialisation function has not the function aborted gracefully, so we don't
		/// want to change the state of the board handle.
		/// </summary>
		event EventHandler Aborted;

		/// <summary>
		/// Notification of a new runtime
		/// </summary>
		event EventHandler<RuntimeCreatedEventArgs> RuntimeCreated;

		/// <summary>
		/// Only meaningful while Active is true.
		/// </summary>
		XJEaseUserInteraction CurrentUserInteraction { get; }

		/// <summary>
		/// Whether we are currently running a board init function(s) or not.
		/// </summary>
		bool Active { get; }

		/// <summary>
		/// The current runtime, or null if not currently running
		/// </summary>
		XJERuntime CurrentRuntime { get; }

		/// <summary>
		/// Stop a current board initialisation script echo
		/// </summary>
		void Stop();

		/// <summary>
		/// Start running all init functions
		/// </summary>
		void RunBoardInitFunctions(IXJLink link, ITeleportData hwifData);

		/// <summary>
		/// Gets the handle that XJEase created during board init
		/// </summary>			
		ITeleportData ReturnHandle();

		/// <summary>
		/// Notification that the user held down a key during running this script
		/// </summary>
		void ReceivedUserInput(char typedChar);
	}
}
