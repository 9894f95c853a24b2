using System;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	/// <summary>
	/// Runs a TestQueue. Call Initialise before Start; the counters and events then describe that
	/// run.
	/// </summary>
	public interface ITestingController : IOutputSource, IDisposable
	{
		void Initialise(TestQueue queue);

		/// <summary>
		/// A callback set by the owner, not an event, so only one handler can be set.
		/// </summary>
		Action<bool> Cleared { get; set; }

		bool AllTestsPassed { get; }

		/// <summary>
		/// Loop number within the run, used together with LoopState.
		/// </summary>
		int CurrentLoop { get; }

		/// <summary>
		/// Whether the tests will continue after a failing test.
		/// Used by ISPVF and Scan Path updater.
		/// </summary>
		bool ContinueOnTestFailure { get; set; }

		/// <summary>
		/// Settable so that it can be written into the log for this run.
		/// </summary>
		string TestSystemSerialNumber { get; set; }
	    
		/// <summary>
		/// Start the test
		/// </summary>
		void Start();
		
		/// <summary>
		/// Succsesfully completed the current test.
		/// </summary>
		void Complete();

		/// <summary>
		/// Stop a testRun.
		/// </summary>
		void Stop();

		/// <summary>
		/// Reset the handle that XJEase created during running
		/// </summary>
		/// <param name="errorOccurred">Whether an error has occurred. If true, the hardware handle is not reset so that the error can be viewed in CTView.</param>
		void ResetHardwareHandle(bool errorOccurred = false);

		/// <summary>
		/// Sets the currently running XJEase runtime.
		/// </summary>
		XJERuntime CurrentRuntime { get; set; }

		/// <summary>
		/// The number of currently failed tests during this run.
		/// </summary>
		uint FailureCount { get; }

		/// <summary>
		/// The number of currently passed tests during this run.
		/// </summary>
		uint PassCount { get; }

		/// <summary>
		/// This event should be raised when testing is started. 
		/// </summary>
		event EventHandler TestingStarted;

		/// <summary>
		/// This event should be raised when testing is stopped, such as when a user terminates XJEase.
		/// </summary>
		event EventHandler<TestingStoppedEventArgs> TestingStopped;

		/// <summary>
		/// This event should be raised when testing is finished, this doesn't necessarily mean that all the
		/// tests have passed only that the run has completed.
		/// </summary> 
		event EventHandler TestingFinished;

		/// <summary>
		/// This event should be raised when a test run has finished.
		/// Note that a full testRun consits of TestingFinished + PostXJRun + PreXJRun
		/// "proper" XJTest has always 1 testRun, while Debugger clicks should generate
		/// multiple testRuns.
		/// This is needed because summaries should be made for each testRun, but logs made 
		/// for each testRun ONLY with a debugger click. ExecutiveSummaries should be made 
		/// only for normal runs (not debugger) to keep logfile size down.
		/// </summary>
		event EventHandler TestRunFinished;

		/// <summary>
		/// Raised when the whole test list begins another loop.
		/// </summary>
		event EventHandler NewTestListLoopStarted;

		/// <summary>
		/// This event should be raised when the testing created by this class has finished.
		/// </summary>
		event EventHandler Completed;

		/// <summary>
		/// This event should be raised when a test function has started running.
		/// </summary>
		event EventHandler<RunFunctionEventArgs> FunctionStarted;

		/// <summary>
		/// Raised when a test function is skipped.
		/// Note: if a variant function is skipped, this event will not be raised for base functions
		/// </summary>
		event EventHandler<FunctionSkippedEventArgs> FunctionSkipped;

		/// <summary>
		/// This event should be raised when a test function has finshed running.
		/// </summary>
		event EventHandler<FunctionFinishedEventArgs> FunctionFinished;
		
		/// <summary>
		/// This event should be raised when the last test group has finished running.
		/// </summary>
		event EventHandler LastTestGroupFinished;
	}

	/// <summary>
	/// Flags, so several loop levels can be due at once; for example 6 means the group and the test
	/// list are both due for another loop.
	/// </summary>
	[Flags]
	public enum LoopState
	{
		None = 0,
		FunctionNextLoop = 1,
		GroupNextLoop = 2,
		TestListNextLoop = 4
	}
}
