using System.Collections.Generic;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
	/// <summary>
	/// Runs a connection test: Start is called on the main thread, the run itself happens on a
	/// worker thread, and RunFinished marks the end of the run.
	/// </summary>
	public interface IDebugConnectionTestRunner
	{
		/// <summary>
		/// Number of Don't Touch Nets in this run (not including those added due to "/dpt_model" argument)
		/// </summary>
		int DontTouchNetCount { get;  }

		/// <summary>
		/// Whether an XJLink is present or not as we need it on certain operations.
		/// </summary>
		bool XJLinkAvailable { get; }

		/// <summary>
		/// Write the given profile to the creator's output library.
		/// Called when we have a new profile.
		/// </summary>
		void SetProfile(Profile profile);

		/// <summary>
		/// Allocate a new resource handle for this test run and start the connection test.
		/// This call occurs on the main thread (so that we can use interactive dialogs); while the
		/// actual test takes place on a worker thread which calls RunComplete at the end.
		/// </summary>
		void Start(IDisplayUserInteraction handler);

		/// <summary>
		/// Stop a currently-running test
		/// </summary>
		void Stop();

		/// <summary>
		/// Notification that the user held down a key during this test
		/// </summary>
		void ReceivedUserInput(char typedChar);

		/// <summary>
		/// Returns the errors met while exporting; an empty sequence means the export succeeded.
		/// </summary>
		IEnumerable<Error> ExportOutputToFile(string fileName, string htmlOutput, HtmlSnippets snippets);

		/// <summary>
		/// Event triggered when the connection test has finished running for the most part.
		/// There may still be work to do (e.g. unloading the DLL) but for practical purposes
		/// the test is complete. This relates to external Dontouchnets and Outputs, which are not
		/// meant to run after the main run (They may still be running if the main run stopped).
		/// </summary>
		event System.EventHandler RunFinished;

		/// <summary>
		/// An error has occurred running the DT Saw test.
		/// </summary>
		event System.EventHandler<ErrorMessageEventArgs> ErrorToDisplay;

		/// <summary>
		/// Indicates that an XJLink has been plugged in.
		/// </summary>
		event System.EventHandler XJLinkPluggedIn;

		/// <summary>
		/// Indicates that an XJLink has been unplugged.
		/// </summary>
		event System.EventHandler XJLinkUnplugged;
	}
}
