using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>
    /// Controls testing.
    /// </summary>
    [Lifetime(Lifetime.Scoped, LifetimeScope.TestRun)]
    public class TestingController : ITestingController, IOutputSource, IDisposable
    {
        #region Private fields

        private readonly IBreakpointHandler m_breakpointHandler;
        private readonly IVariantTestFunctionSkipper m_variantTestFunctionSkipper;

        private readonly IPostFunctionProvider m_postFunctions;

        private readonly List<IOutputHandler> m_outputHandlers = new List<IOutputHandler>(2);

        /// <summary>
        /// An empty queue by default, so calling Start before Initialise finds no functions and
        /// goes straight to finishing.
        /// </summary>
        private TestQueue m_testQueue = new TestQueue(Enumerable.Empty<RunGroup>(), false);

        private State m_state;
        private bool m_stopping;

        // Test queue
        private IEnumerator<TestQueueItem> m_testEnumerator;
        private bool m_firstRun;

        // Current test function
        private RunnerCondition m_currentGroupCondition;
        private RunnerCondition m_currentFunctionCondition;
        private RunFunction m_currentFunction;

        // Results
        private uint m_mainTestResult;
        private string m_functionSummary;
        private List<TestDetailText> m_functionDetails;
        private ExecutionTerminationMode m_runningFunctionTerminationMode;
        private ExecutionTerminationMode m_terminationModeForPostTestingFunction;

        // Progress
        private uint m_passCount;
        private uint m_failCount;

        private bool m_finishing;
        private readonly Stopwatch m_stopwatch = new Stopwatch();

        #endregion

        #region Construction

        /// <summary>
        /// Initialises a new instance of the TestingController class.
        /// </summary>
        /// <param name="breakpointHandler">The breakpoint handler.</param>
        /// <param name="variantTestFunctionSkipper">The variant test function skipper.</param>
        /// <param name="postFunctionProvider">The post functions provider.</param>
        public TestingController(IBreakpointHandler breakpointHandler, IVariantTestFunctionSkipper variantTestFunctionSkipper, IPostFunctionProvider postFunctionProvider)
        {
            m_breakpointHandler = breakpointHandler;
            m_variantTestFunctionSkipper = variantTestFunctionSkipper;
            m_postFunctions = postFunctionProvider;

            // This subscription is undone in Dispose. Without that, the scoped breakpoint handler
            // would keep this controller alive and keep calling it after the test run ends.
            breakpointHandler.ExecutionAborting += OnExecutionAborting;

            // This brings every per-run field to its Ready defaults, the same values OnComplete
            // restores through Clear.
            ClearState();
        }

        /// <summary>
        /// Initialises this instance with the specified test queue.
        /// </summary>
        /// <param name="testQueue">The test queue to use.</param>
        public void Initialise(TestQueue testQueue)
        {
            // This only replaces the queue. The enumerator is taken from it on the next Start, so
            // a queue swapped in during a run has no effect until then.
            m_testQueue = testQueue;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Subclasses should override this method to release resources and unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// True if called explicitly, in which case all resources can be cleaned up; false if called
        /// by the clase's finaliser.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // On the finaliser path the handler list and the breakpoint handler may already be
            // finalised, so nothing is touched.
            if (!disposing)
            {
                return;
            }

            m_outputHandlers.Clear();
            m_breakpointHandler.ExecutionAborting -= OnExecutionAborting;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether there is a post function.
        /// </summary>
        public bool PostTestingFunctionEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the controller should continue if one or more of the tests fail.
        /// </summary>
        public bool ContinueOnTestFailure { get; set; }

        /// <summary>
        /// Waiting for the log only makes sense if some log is generated. With both log settings
        /// off, the post-testing function runs straight away even if the provider asks to wait.
        /// </summary>
        private bool RunPostTestingAfterLogFileIsWritten => (CommonRunEngineSettings.GeneratePlainTextLog || CommonRunEngineSettings.GenerateFormattedLog) && m_postFunctions.RunPostTestingAfterLogFileIsWritten;

        /// <summary>
        /// Gets or sets the action to perform if testing is cleared. This is called from a worker thread.
        /// </summary>
        public Action<bool> Cleared { get; set; }

        /// <summary>
        /// Gets a value indicating whether all testing completed successfully.
        /// </summary>
        public bool AllTestsPassed => FailureCount == 0;

        /// <summary>
        /// Gets the number of failed tests.
        /// </summary>
        public uint FailureCount
        {
            get => m_failCount;
            private set
            {
                // The local count is stored first, so it stays correct even when copying it to the
                // runtime throws and the exception is swallowed.
                m_failCount = value;
                try
                {
                    if (CurrentRuntime != null)
                    {
                        CurrentRuntime.TestFailCount = value;
                    }
                }
                catch (XJEaseException)
                {
                    // Is nice to have value but not essential, so ignore exception when not able
                    // to set it at this time
                }
            }
        }

        /// <summary>
        /// Gets the number of passed tests.
        /// </summary>
        public uint PassCount
        {
            get => m_passCount;
            private set
            {
                // The local count is stored first, so it stays correct even when copying it to the
                // runtime throws and the exception is swallowed.
                m_passCount = value;
                try
                {
                    if (CurrentRuntime != null)
                    {
                        CurrentRuntime.TestPassCount = value;
                    }
                }
                catch (XJEaseException)
                {
                    // Is nice to have value but not essential, so ignore exception when not able
                    // to set it at this time
                }
            }
        }

        /// <summary>
        /// Gets or sets the serial number of the test system.
        /// </summary>
        public string TestSystemSerialNumber { get; set; }

        #endregion

        #region Events

        /// <inheritdoc />
        public event EventHandler TestingStarted;

        /// <inheritdoc />
        public event EventHandler<TestingStoppedEventArgs> TestingStopped;

        /// <inheritdoc />
        public event EventHandler TestingFinished;

        /// <inheritdoc />
        public event EventHandler LastTestGroupFinished;

        /// <inheritdoc />
        public event EventHandler TestRunFinished;

        /// <inheritdoc />
        public event EventHandler NewTestListLoopStarted;

        /// <inheritdoc />
        public event EventHandler Completed;

        /// <inheritdoc />
        public event EventHandler<RunFunctionEventArgs> FunctionStarted;

        /// <inheritdoc />
        public event EventHandler<FunctionSkippedEventArgs> FunctionSkipped;

        /// <inheritdoc />
        public event EventHandler<FunctionFinishedEventArgs> FunctionFinished;

        #endregion

        /// <summary>
        /// Gets the current XJRuntime.
        /// </summary>
        public XJERuntime CurrentRuntime { get; set; }

        /// <summary>
        /// Gets the index of the current loop through the test list.
        /// </summary>
        public int CurrentLoop { get; private set; }

        /// <inheritdoc />
        public async void StartFunction(RunnerTestFunction function, RunnerTestGroup group, IXJEaseValue[] inputArgs, IXJEaseValue[] outputArgs)
        {
            // This is async void, so any exception other than TestingStartupException escapes to
            // the synchronisation context rather than to the caller.
            try
            {
                // We are now testing
                m_state = State.RunningFunction;

                // Start the function
                Task<uint> runTask = StartRunFunction(group, function, inputArgs, outputArgs);

                // Handle results
                await HandleFunctionCallFinished(runTask, outputArgs, function.Name).ConfigureAwait(true);
            }
            catch (TestingStartupException e)
            {
                // The inner exception is used because StartRunFunction always wraps the real
                // runtime or hardware error.
                Exception startException = e.InnerException;
                Output(x => x.WriteErrorLine($"Function {function.Name} failed to start. {startException.Message}\r\n"));
                HandleFunctionCallStartFailure(function.Name, outputArgs);
            }
        }

        /// <inheritdoc />
        public void Start()
        {
            // Reset progress
            PassCount = 0;
            // Setting these through the properties also resets the counts held by the runtime, if
            // there is one.
            FailureCount = 0;

            // This lets the first TestListNextLoop marker start loop 1 without raising
            // TestRunFinished for a run that never happened.
            m_firstRun = true;
            CurrentLoop = 0;

            // We are now testing
            TestingStarted?.Invoke(this, EventArgs.Empty);

            // Grab enumerator for test queue
            m_testEnumerator = m_testQueue.GetEnumerator();

            // Go
            RunNextFunctionInTheQueue();
        }

        /// <inheritdoc />
        public void Complete()
        {
            // After the log is written, this is the point where a deferred post-testing function
            // gets its turn. If it starts, its own completion calls OnComplete later.
            if (m_state == State.WaitingForPostTesting && RunPostTesting())
            {
                // Post function has been run
                return;
            }

            // Complete
            OnComplete();
        }

        /// <inheritdoc />
        public void Stop()
        {
            // Nothing is running, or there is no runtime to abort, so a second Stop or a Stop
            // before Start does nothing.
            if (m_state == State.Ready || CurrentRuntime == null)
            {
                return;
            }

            // This flag makes HandleTestFunctionCompletion take the stop path when the aborted
            // function returns, instead of moving on to the next queued function.
            m_stopping = true;

            StopCore();
        }

        private void StopCore()
        {
            try
            {
                // Output handlers are stopped before the abort, so they do not take output from
                // the function being torn down.
                Output(x => x.Stop());

                // This also clears the XJRuntime's stop flag, so should be called before stopping the engine
                CurrentRuntime.AbortRunFunction();
            }
            catch (XJEaseRuntimeException xe)
            {
                Output(x => x.WriteErrorLine($"Failed to stop testing: {xe.Message}"));
            }
        }

        /// <summary>
        /// Handles breakpoint manager aborting.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnExecutionAborting(object sender, EventArgs e)
        {
            // We've been stopped by the breakpoint manager, so we don't resatart
            m_stopping = true;

            // The abort comes from the breakpoint handler, so only output is stopped here. The
            // running function's completion then sees m_stopping and does not continue the queue.
            Output(x => x.Stop());
        }

        private void FinishStop(RunFunction currentFunction)
        {
            // This is cleared before raising the event, so a handler that starts a new run does
            // not inherit a stale stop request.
            m_stopping = false;

            if (TestingStopped != null)
            {
                // During post-testing there is no current test function, so a placeholder with no
                // group is built. Subscribers are then told which function was stopped rather than
                // getting null.
                if (currentFunction == null
                    && (m_state == State.RunningPostTesting || m_state == State.RunningPostTestingPostLog)
                )
                {
                    currentFunction = new RunFunction(null, m_postFunctions.PostTestingFunction);
                }

                TestingStopped(this, new TestingStoppedEventArgs(currentFunction, m_stopwatch.Elapsed));
            }
        }

        /// <inheritdoc />
        public void ResetHardwareHandle(bool errorOccurred = false)
        {
            try
            {
                // If an error occurred, set the state to AsyncError (overriding whatever it currently is) to
                // inform the TestingController that it shouldn't start any more tests after the current run
                // function ends, since the hardware has been closed.
                if (errorOccurred)
                {
                    // This state overrides whatever was current, and the completion handler checks
                    // it before running the next function. The function that is running now still
                    // finishes normally.
                    m_state = State.AsyncError;
                }

                if (CurrentRuntime != null)
                {
                    // The hardware is reopened whether or not an error occurred. A failure here is
                    // swallowed, so the caller never sees reopen errors.
                    CurrentRuntime.Hardware.ReOpen();
                }
            }
            catch (Exception ex) when (ex is HardwareException || ex is Common.RuntimeException)
            {
                // If reopen failed, the hardware might be disconnected.
            }
        }

        /// <inheritdoc />
        public void AddOutputHandler(IOutputHandler handler)
        {
            m_outputHandlers.Add(handler);
        }

        /// <inheritdoc />
        public void RemoveOutputHandler(IOutputHandler handler)
        {
            m_outputHandlers.Remove(handler);
        }

        /// <inheritdoc />
        public void ClearOutputHandlers()
        {
            m_outputHandlers.Clear();
        }

        private void Output(Action<IOutputHandler> action)
        {
            // Handlers are called in the order they were added. A handler that adds or removes
            // handlers during the call makes List.ForEach throw.
            m_outputHandlers.ForEach(action);
        }

        private TestQueueItem GetNextQueuedFunction()
        {
            // A null function is the end-of-queue sentinel. LoopState.None keeps it from being
            // treated as a loop boundary.
            if (!m_testEnumerator.MoveNext())
            {
                return new TestQueueItem(null, LoopState.None);
            }

            return m_testEnumerator.Current;
        }

        private async Task<RunFunction> GetNextEnabledFunction()
        {
            bool functionEnabled = true;
            bool groupEnabled = true;

            // This remembers the last loop-start marker passed during this search. Reaching the
            // same marker again without returning a function means every entry in the loop was
            // skipped.
            LoopState lastLoopStart = LoopState.None;

            string skipReason = null;

            while (true)
            {
                (RunFunction runFunction, LoopState loopState) = GetNextQueuedFunction();

                if (runFunction == null)
                {
                    // TestRunFinished is raised once for the last run through the list, here at
                    // the true end of the queue.
                    TestRunFinished?.Invoke(this, EventArgs.Empty);
                    return null;
                }

                if (loopState.HasFlag(LoopState.TestListNextLoop))
                {
                    // Signal the end of the previous run if this is not the first one
                    if (!m_firstRun)
                    {
                        TestRunFinished?.Invoke(this, EventArgs.Empty);
                    }

                    // Increment loop counter
                    CurrentLoop++;

                    // Inform test lists of new loop
                    NewTestListLoopStarted?.Invoke(this, EventArgs.Empty);
                }

                if (loopState != LoopState.None)
                {
                    // Without this check, a loop whose every entry is skipped would spin forever
                    // inside this while loop.
                    if (loopState == lastLoopStart)
                    {
                        // We've already checked the test queue entry that is the start of a loop,
                        // and all of them were skipped. This means that we would infinitely loop if
                        // we passed this entry again, so we exit now.
                        throw new TestingStartupException(FormatNoTestsToRunMessage());
                    }

                    lastLoopStart = loopState;
                }

                // If this is the next loop, clear the test function history
                if (loopState.HasFlag(LoopState.TestListNextLoop))
                {
                    // History is cleared after the loop-repeat check, so a loop that is about to
                    // fail does not first wipe the runtime history.
                    CurrentRuntime.ClearTestFunctionHistory();
                    m_firstRun = false;
                }

                RunnerTestFunction function = runFunction.Function;

                // See if the group condition is enabled
                if (m_currentGroupCondition != runFunction.Group.Condition)
                {
                    m_currentGroupCondition = runFunction.Group.Condition;

                    if (m_currentGroupCondition == RunnerCondition.None)
                    {
                        // None is always ok
                        groupEnabled = true;
                    }
                    else
                    {
                        // Evaluate the custom condition
                        groupEnabled = await RunCondition(m_currentGroupCondition.Name).ConfigureAwait(true);
                    }
                }

                // If so, see if the function condition is enabled
                if (groupEnabled && m_currentFunctionCondition != function.Condition)
                {
                    m_currentFunctionCondition = function.Condition;

                    if (m_currentFunctionCondition == RunnerCondition.None)
                    {
                        // None is always ok
                        functionEnabled = true;
                    }
                    else
                    {
                        // Evaluate the custom condition
                        functionEnabled = await RunCondition(m_currentFunctionCondition.Name).ConfigureAwait(true);
                    }
                }

                // The variant skipper is asked only when both conditions pass. When a condition
                // disabled the entry, skipReason stays null or keeps the previous skip's reason.
                if (groupEnabled && functionEnabled && !m_variantTestFunctionSkipper.ShouldSkipFunction(function, out skipReason))
                {
                    return runFunction;
                }

                FunctionSkipped?.Invoke(this, new FunctionSkippedEventArgs(runFunction, skipReason));

                // This local function reads lastLoopStart and the current runFunction. It is
                // called only after loopState equalled a non-None lastLoopStart, so one of the
                // three flags is normally set.
                string FormatNoTestsToRunMessage()
                {
                    LoopState loopStart = lastLoopStart;

                    if (loopStart.HasFlag(LoopState.TestListNextLoop))
                    {
                        return "The test list is looped, but all tests were skipped";
                    }

                    if (loopStart.HasFlag(LoopState.GroupNextLoop))
                    {
                        return $"The test group '{runFunction.Group.Name}' is looped, but all its tests were skipped";
                    }

                    if (loopStart.HasFlag(LoopState.FunctionNextLoop))
                    {
                        return $"The test function '{runFunction.Name}' is looped, but it was skipped";
                    }

                    throw new InvalidOperationException();
                }
            }
        }

        private async void RunNextFunctionInTheQueue()
        {
            try
            {
                // Find next testable function
                m_currentFunction = await GetNextEnabledFunction().ConfigureAwait(true);
                // A null function means the queue is exhausted, not an error, so the test phase
                // ends normally and may go on to post-testing.
                if (m_currentFunction == null)
                {
                    // Nothing left to test
                    FinishTesting();
                    return;
                }

                // Start it
                m_state = State.RunningFunction;
                FunctionStarted?.Invoke(this, new RunFunctionEventArgs(m_currentFunction));

                // Start timing
                m_stopwatch.Reset();
                m_stopwatch.Start();

                Task<uint> runTask = StartRunFunction(m_currentFunction.Group, m_currentFunction.Function);

                await HandleTestFunctionCompletion(runTask).ConfigureAwait(true);
            }
            catch (TestingStartupException e)
            {
                // The "no tests to run" exception from GetNextEnabledFunction has no inner
                // exception, so it falls back to itself.
                var startException = e.InnerException ?? e;

                // m_currentFunction is still null when the search itself threw, so the message
                // cannot name a test.
                if (m_currentFunction == null)
                {
                    // Failed to get first (and therefore all other) function(s)
                    Output(x => x.WriteErrorLine($"Failed to run tests: {startException.Message}\r\n"));
                }
                else
                {
                    Output(x => x.WriteErrorLine(
                        $"Test {m_currentFunction} failed to start: {startException.Message}\r\n"));
                }

                HandleTestStartFailure();
            }
            catch (ConditionException ce)
            {
                Output(x => x.WriteErrorLine($"Condition '{ce.ConditionName}' failed: {ce.Message}\r\n"));

                // Count condition exceptions as failures, but don't mark as using custom condition
                FailureCount++;
                FinishTesting();
            }
        }

        private Task<uint> StartRunFunction(RunnerTestGroup group, RunnerTestFunction function, IXJEaseValue[] inputs = null, IXJEaseValue[] outputs = null)
        {
            try
            {
                // Set LED to yellow to show we're running
                CurrentRuntime.Hardware.Leds.Yellow = LedState.On;
                // The LED is set before the call. If RunFunctionAsync throws synchronously, yellow
                // stays on until OnComplete turns it off.
                return CurrentRuntime.RunFunctionAsync(@group, function, inputs, outputs);
            }
            catch (Exception e) when (e is XJEaseException || e is HardwareException)
            {
                throw new TestingStartupException(e.Message, e);
            }
        }

        private bool RunPrePostFunction(PrePostFunction function, ExecutionTerminationMode functionInput1, uint functionInput2)
        {
            Exception runtimeException;

            // The pre/post function receives two integers: the termination mode as a number, and
            // then either the main test result or, for post-testing, the failure count.
            IXJEaseValue[] inputs =
            {
                new IntValue((uint) functionInput1),
                new IntValue(functionInput2)
            };

            IXJEaseValue[] outputs = Array.Empty<IXJEaseValue>();

            try
            {
                // After a stop, the session is restarted so the post function runs in a fresh
                // session. Global variables are saved and restored around the restart, so the post
                // function still sees the values the tests left behind.
                if (functionInput1 == ExecutionTerminationMode.Stopped && CurrentRuntime.InSession)
                {
                    var globalVars = new PersistedGlobalVariables(CurrentRuntime.Engine.Symbols.GlobalVariables);
                    globalVars.Save(CurrentRuntime);
                    CurrentRuntime.EndSession(true);
                    CurrentRuntime.StartSession();
                    globalVars.Restore(CurrentRuntime);
                }

                Task<uint> runTask =
                    StartRunFunction(RunnerTestGroup.Null, function, inputs, outputs);

                // This is fire-and-forget: true means only that the function started. Completion
                // is handled later by HandleTestFunctionCompletion on the awaiting context.
                HandlePostFunctionCompletion(runTask);

                // Running post function ok
                return true;
            }

            // There are several exceptions that can arise from a failed start, so catch them all
            catch (TestingStartupException e)
            {
                runtimeException = e.InnerException;
            }
            catch (XJEaseException e)
            {
                runtimeException = e;
            }

            // The message is chosen from the state set by the caller. Only the two post-testing
            // states name the post-testing function; every other state is reported as a per-test
            // post-function.
            string functionType = (m_state == State.RunningPostTesting || m_state == State.RunningPostTestingPostLog)
                ? "Post-testing function " + m_postFunctions.PostTestingFunction.Name
                : $"Post-function {m_postFunctions.PostFunction.Name} for test {m_currentFunction}";

            string message = functionType + " failed to start.";
            Output(x => x.WriteErrorLine($"{message} {runtimeException.Message}\r\n"));
            HandleTestStartFailure();
            return false;
        }

        private async Task<bool> RunCondition(string conditionName)
        {
            try
            {
                // A forced result from the queue skips running the condition in the runtime
                // entirely.
                bool? conditionResult = m_testQueue.GetConditionForcedResult(conditionName);

                if (conditionResult.HasValue)
                {
                    return conditionResult.Value;
                }

                return await CurrentRuntime.RunConditionAsync(conditionName).ConfigureAwait(true);
            }
            catch (XJEaseException e)
            {
                throw new ConditionException(e.Message, conditionName, e);
            }
            catch (HardwareException e)
            {
                throw new ConditionException(e.Message, conditionName, e);
            }
        }

        /// <summary>
        /// This async void wrapper lets RunPrePostFunction return synchronously while completion is
        /// still handled.
        /// </summary>
        private async void HandlePostFunctionCompletion(Task<uint> task)
        {
            await Task.Yield();
            await HandleTestFunctionCompletion(task).ConfigureAwait(true);
        }

        private async Task HandleTestFunctionCompletion(Task<uint> runTask)
        {
            // Completion that arrives after OnComplete has reset the state is ignored, so a late
            // task cannot restart the queue.
            if (m_state == State.Ready)
            {
                return;
            }

            // Wait for completion
            uint result;

            if (m_state == State.RunningFunction)
            {
                m_functionSummary = null;
                m_functionDetails = null;
            }

            try
            {
                result = await runTask.ConfigureAwait(true);

                // Summary and details are captured only for the main function, so a later
                // post-function cannot overwrite what is reported for the test.
                if (m_state == State.RunningFunction)
                {
                    // Running main function - store output
                    m_functionSummary = CurrentRuntime.TestSummary;
                    m_functionDetails = CurrentRuntime.TestDetails.ToList();
                    m_runningFunctionTerminationMode = ExecutionTerminationMode.Normal;
                }
            }
            catch (XJEaseInternalRuntimeException e)
            {
                HandleRuntimeException(e);
                // Any runtime exception is counted as a non-zero result, which is a failure.
                result = 1;
            }
            catch (XJEaseException e)
            {
                HandleRuntimeException(e);
                result = 1;
            }

            // Grab test system serial number if we've just run a SerialNumber function
            if (m_currentFunction?.Function.IsSerialNumberFunction ?? false)
            {
                try
                {
                    TestSystemSerialNumber = CurrentRuntime.Builtins.SerialNumber.Value;
                }
                catch (XJEaseException)
                {
                    // Not a massive deal, so ignore
                }
            }

            // Evaluate result
            if (m_state == State.RunningFunction)
            {
                m_mainTestResult = result;
                if (m_mainTestResult != 0)
                {
                    // Failed
                    FailureCount++;
                }
            }
            else if (m_state == State.RunningPostFunction)
            {
                // A failing post-function turns a pass into a failure, and is counted only once.
                // If the main test already failed, its result and count stay unchanged.
                if (m_mainTestResult == 0 && result != 0)
                {
                    // If a post test fails where the test function passed,
                    // the original result is updated to indicate an overall fail.
                    m_mainTestResult = result;
                    FailureCount++;
                }
            }

            // A session-terminated or stopped mode is kept for the post-testing function, which
            // sees the worst ending of the run rather than only the last test's ending.
            if (m_runningFunctionTerminationMode == ExecutionTerminationMode.SessionTerminated
                || m_runningFunctionTerminationMode == ExecutionTerminationMode.Stopped
            )
            {
                m_terminationModeForPostTestingFunction = m_runningFunctionTerminationMode;
            }

            // Run post function if not part of post-testing function run
            if (m_state == State.RunningFunction && m_postFunctions.ShouldRunPostFunction)
            {
                // The state changes before the call, so this method, when it runs again for the
                // post-function, takes the RunningPostFunction branches.
                m_state = State.RunningPostFunction;
                RunPrePostFunction(m_postFunctions.PostFunction, m_runningFunctionTerminationMode, m_mainTestResult);
            }
            else if (m_stopping)
            {
                // We've been stopped, so go no further
                if (m_terminationModeForPostTestingFunction == ExecutionTerminationMode.Normal)
                {
                    // If a post test has not yet completed; as the controller is stopping,
                    // it should run the post test with stopped termination mode.
                    m_terminationModeForPostTestingFunction = ExecutionTerminationMode.Stopped;
                }

                // If post-testing starts, its completion finishes the stop. Otherwise the stop is
                // reported now.
                if (!RunPostTesting())
                {
                    FinishStop(m_currentFunction);
                    m_currentFunction = null;
                }
            }
            else if (m_state == State.RunningPostTesting)
            {
                // Post-testing function complete
                FinishTesting();
            }
            else if (m_state == State.RunningPostTestingPostLog)
            {
                // Post-log function complete
                OnComplete();
            }
            else
            {
                // Stop timing
                m_stopwatch.Stop();

                // Only a normal ending counts as completed. A pass result with an abnormal
                // termination mode is still counted as a pass below.
                bool completed = m_runningFunctionTerminationMode == ExecutionTerminationMode.Normal;

                // Tell the world
                FunctionFinished?.Invoke(
                    this,
                    new FunctionFinishedEventArgs(
                        m_currentFunction,
                        m_mainTestResult,
                        m_runningFunctionTerminationMode,
                        m_stopwatch.Elapsed,
                        completed,
                        m_functionSummary,
                        m_functionDetails));

                // Evaluate main function result
                if (m_mainTestResult == 0)
                {
                    PassCount++;
                }

                // This is cleared before continuing, so the serial-number check and the
                // start-failure reporting do not act on a finished function.
                m_currentFunction = null;

                // The queue continues only while tests pass, or when failures are allowed, and
                // only when no abort-type termination or hardware error occurred.
                if ((m_mainTestResult == 0 || ContinueOnTestFailure)
                    && !TerminationModeShouldStop()
                    && m_state != State.AsyncError)
                {
                    RunNextFunctionInTheQueue();
                }
                else
                {
                    // Done test phase
                    FinishTesting();
                }
            }
        }

        private void HandleTestStartFailure()
        {
            // Failed for some reason - count it
            FailureCount++;

            if (m_currentFunction != null
                && (m_state == State.RunningFunction || m_state == State.RunningPostFunction)
            )
            {
                // Give results for whatever results we have (protect against the case where the exception was
                // thrown before we actually tried to run the function, in which case there are no results, so
                // assume failure).
                uint result = m_mainTestResult == 0 ? 1 : m_mainTestResult;
                FunctionFinished?.Invoke(this, new FunctionFinishedEventArgs(
                    m_currentFunction,
                    result,
                    m_runningFunctionTerminationMode,
                    TimeSpan.Zero,
                    false,
                    null,
                    null));
            }

            // Stop the test phase prematurely
            if (FailureCount > 0
                && (m_state != State.RunningPostTesting
                    && m_state != State.RunningPostTestingPostLog)
            )
            {
                FinishTesting();
            }
        }

        private async Task HandleFunctionCallFinished(Task<uint> runTask, IXJEaseValue[] xjeaseArgs,
            string functionName)
        {
            IXJEaseValue[] outputs;
            ExecutionTerminationMode terminationMode;

            try
            {
                // Wait for completion
                await runTask.ConfigureAwait(true);

                // Success - copy the outputs and use normal termination mode
                outputs = xjeaseArgs;
                terminationMode = ExecutionTerminationMode.Normal;
            }
            catch (XJEaseException e)
            {
                Output(x => x.WriteErrorLine(e.Message));

                // Failure - use outputs from xJEase, which will have been set by the runtime even if
                // there was an exception; and extract the termination mode.
                outputs = xjeaseArgs;
                terminationMode = e.GetTerminationMode();
            }

            if (FunctionFinished != null)
            {
                // Create dummy CircuitTestFunction to avoid lots of code in the model to support this and
                // set dummy group/test names according to the test that is being called.
                // Note: the RunnerTestGroup.Null is how the test model determines whether something is a test
                // or a test group, and the entire architecture depends on that so changing it is not easily
                // achievable.
                var function = new CircuitTestFunction(functionName, null);
                // The function name doubles as the group name, so the model shows the direct call
                // as its own group.
                var group = new RunFunction(new RunGroup(new RunnerTestGroup(functionName)), function);
                FunctionFinished(this, new FunctionFinishedEventArgs(group, outputs, terminationMode));
            }
        }

        private void HandleFunctionCallStartFailure(string functionName, IXJEaseValue[] outputArgs)
        {
            if (FunctionFinished != null)
            {
                // Create dummy CircuitTestFunction to avoid lots of code in the model to support this and
                // set dummy group/test names according to the test that is being called
                var function = new CircuitTestFunction(functionName, null);
                var group = new RunFunction(new RunGroup(new RunnerTestGroup(functionName)), function);
                FunctionFinished(this, new FunctionFinishedEventArgs(group, outputArgs, ExecutionTerminationMode.Failed));
            }
        }

        private void HandleRuntimeException(XJEaseException exception)
        {
            ExecutionTerminationMode mode = exception.GetTerminationMode();
            Output(x => x.WriteErrorLine(exception.Message));

            if (m_state == State.RunningFunction)
            {
                // Running main function - just use termination mode from exception.
                m_runningFunctionTerminationMode = mode;
            }
            else if (m_state == State.RunningPostFunction)
            {
                // Running post function - join with termination mode from main function
                m_runningFunctionTerminationMode =
                    ExecutionTerminationExtensions.GetWorstTerminationMode(mode, m_runningFunctionTerminationMode);
            }
        }

        [Conditional("TESTING_ENABLED")]
        private void DumpRuntimeException(Exception exception)
        {
            Output(x => x.WriteErrorLine(exception.Dump()));
        }

        private bool RunPostTesting()
        {
            // This is raised on every call, including calls that then decline to run post-testing.
            LastTestGroupFinished?.Invoke(this, EventArgs.Empty);

            // The function is already running, is not configured, or is disabled, so there is
            // nothing to start.
            if (m_state == State.RunningPostTesting
                || m_state == State.RunningPostTestingPostLog
                || !m_postFunctions.ShouldRunPostTestingFunction
                || !PostTestingFunctionEnabled)
            {
                return false;
            }

            // On the first call the controller only enters the waiting state and returns false, so
            // the caller raises TestingFinished and the log can be written. Complete later runs
            // the function in the post-log state.
            if (RunPostTestingAfterLogFileIsWritten
                && m_state != State.WaitingForPostTesting)
            {
                m_state = State.WaitingForPostTesting;
                return false;
            }

            m_state = m_state == State.WaitingForPostTesting ? State.RunningPostTestingPostLog : State.RunningPostTesting;
            // Post-testing receives the failure count as its second input, for example 2 after two
            // failed tests.
            return RunPrePostFunction(m_postFunctions.PostTestingFunction, m_terminationModeForPostTestingFunction, FailureCount);
        }

        private bool TerminationModeShouldStop()
        {
            switch (m_runningFunctionTerminationMode)
            {
                case ExecutionTerminationMode.TestListTerminated:
                case ExecutionTerminationMode.SessionTerminated:
                case ExecutionTerminationMode.Stopped:
                    return true;

                default:
                    // Not terminating
                    return false;
            }
        }

        private void FinishTesting()
        {
            // This guards against re-entry while finishing. RunPostTesting can fail to start and
            // call HandleTestStartFailure, which would call FinishTesting again.
            if (m_finishing)
            {
                return;
            }

            try
            {
                m_finishing = true;

                // Only finish if the post-testing function isn't running, as it will fire finished itself at the end
                if (RunPostTesting())
                {
                    return;
                }

                TestingFinished?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                m_finishing = false;
            }
        }

        private void OnComplete()
        {
            // We are now ready for testing
            m_state = State.Ready;

            // Reset and clean up some things on the runtime if it exists
            if (CurrentRuntime != null)
            {
                try
                {
                    // Clear abort
                    CurrentRuntime.ClearAbort();

                    // Reopen hardware if not open. This can happen when:
                    // - Testing has accessed the hardware
                    // - And something had closed it (eg App window moving between monitors)
                    // - And reopen on app activation didn't restore access (eg window not active at the time)
                    // So, every time we complete, we make sure that we'll be able to access the hardware in
                    // testing if need be.
                    CurrentRuntime.Hardware.ReOpenIfCanNotAccess();

                    CurrentRuntime.Hardware.Leds.Yellow = LedState.Off;

                    // Green blinks only when the failure count is 0. Condition errors and start
                    // failures also count as failures, so they give red.
                    if (AllTestsPassed)
                    {
                        CurrentRuntime.Hardware.Leds.Green = LedState.Blinking;
                    }
                    else
                    {
                        CurrentRuntime.Hardware.Leds.Red = LedState.Blinking;
                    }
                }
                catch (Exception e) when (e is HardwareException || e is Common.RuntimeException)
                {
                }
            }

            // Output handlers are stopped on every completion, including a normal one.
            Output(x => x.Stop());

            // We are no longer testing
            Clear(true);

            // We're done
            Completed?.Invoke(this, EventArgs.Empty);
        }

        private void ClearState()
        {
            // The enumerator is dropped so a new Start takes a fresh one from the queue, even if
            // Initialise was not called again.
            m_testEnumerator = null;
            m_currentFunction = null;
            m_currentGroupCondition = RunnerCondition.None;
            m_currentFunctionCondition = RunnerCondition.None;
            m_state = State.Ready;
            m_stopping = false;
            m_runningFunctionTerminationMode = ExecutionTerminationMode.Normal;
            m_terminationModeForPostTestingFunction = ExecutionTerminationMode.Normal;
            m_finishing = false;
        }

        private void Clear(bool canAccessHardware)
        {
            ClearState();
            // Cleared always receives true from OnComplete, and is raised after the state is
            // reset, so the handler sees a controller in the Ready state.
            Cleared?.Invoke(canAccessHardware);
        }

        /// <summary>
        /// Controller's current state.
        /// </summary>
        private enum State
        {
            /// <summary>
            /// Ready and waiting to run.
            /// </summary>
            Ready,

            /// <summary>
            /// Running a test function.
            /// </summary>
            RunningFunction,

            /// <summary>
            /// Running a post test function.
            /// </summary>
            RunningPostFunction,

            /// <summary>
            /// Running (or in future will maybe will be running) the post-testing function.
            /// If we are waiting for the log to be written then this flag is not set.
            /// </summary>
            RunningPostTesting,

            /// <summary>
            /// Waiting for the log file to be written before running the post-testing function.
            /// </summary>
            WaitingForPostTesting,

            /// <summary>
            /// Running the post-testing function after the log has been written to disk.
            /// </summary>
            RunningPostTestingPostLog,

            /// <summary>
            /// An asynchronous error occurred (eg the user opened Device Manager and disconnected the device).
            /// </summary>
            AsyncError
        }
    }
}
