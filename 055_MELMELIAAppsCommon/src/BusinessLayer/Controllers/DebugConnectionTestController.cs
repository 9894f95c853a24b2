/*
 * Drives one debug connection test run on the XJLink hardware. Start checks the XJRunner licence
 * and acquires the hardware handle. It then either gives a teleported copy of the handle to the
 * board init controller, whose Completed or Aborted event later resumes or ends the run, or starts
 * the test directly. The test runs on a background task that builds a sequence runner, a keyboard
 * fed from typed characters and a net test. When that task ends it frees the handle and raises
 * RunFinished, and while the test runs any request to release the handle is refused.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac.Features.OwnedInstances;
using MELMELIA.AppsCommon.BusinessLayer.Running;
using MELMELIA.AppsCommon.Output.Logging;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.ConnectionTest.NetTest;
using MELMELIA.Controls;
using MELMELIA.Controls.Dialogs;
using MELMELIA.Errors;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.Runtime.IO;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;
using MELMELIA.AppsCommon.BusinessLayer;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerDependency)]
    public partial class DebugConnectionTestController : IDebugConnectionTestController, IDisposable
    {
        private readonly IProjectState m_state;
        private readonly IHoldHardwareHandle m_holdHandle;
        private readonly IHardwareHelper m_hardwareHelper;
        private readonly ILicenceCheck m_licenceCheck;
        private readonly INetTestFactory m_factory;
        private readonly ITrstCompiler m_trstCompiler;
        private readonly IBoardInitController m_boardInitController;
        private readonly Func<Owned<IWaitingDialog>> m_waitingDialogFactory;
        private readonly IUiInvoker m_uiInvoker;
        /// <summary>
        /// Set by GetXJLink on each Start. During board init its contents are teleported out, then
        /// materialised back when the board init controller returns them.
        /// </summary>
        private HardwareHandle m_handle;
        /// <summary>
        /// Global variable values saved from the board init runtime and passed to the sequence
        /// runner. They are only replaced when board init completes with a runtime, so otherwise
        /// this keeps a value from an earlier run or stays null.
        /// </summary>
        private PersistedGlobalVariables m_globals;
        /// <summary>
        /// True only from the creation of the net test until the finally block of RunCore;
        /// OnRequestXJLink reads it to refuse handle release in the middle of a test.
        /// </summary>
        private bool m_isRunning;
        /// <summary>
        /// Set inside the using block of RunCore and cleared in its finally block;
        /// ReceivedUserInput checks it to decide whether to pass keys on.
        /// </summary>
        private INetTest m_netTest;
        private Task m_task;
        /// <summary>
        /// Pipe that carries characters typed in the UI to the Keyboard the net test reads from; it
        /// lasts as long as the controller and is disposed in Dispose.
        /// </summary>
        private readonly PipeKeyboardSource m_keyboardInput = new PipeKeyboardSource();
        /// <summary>
        /// Set while board init functions run, and cleared through the UI invoker when init
        /// completes or aborts.
        /// </summary>
        private bool m_initialising;
        private IOutputHandler m_outputHandler;

        public event EventHandler RunFinished;
        public event EventHandler<ErrorMessageEventArgs> ErrorToDisplay;
        public event EventHandler XJLinkPluggedIn;
        public event EventHandler XJLinkUnplugged;

        public int DontTouchNetCount => m_state.Preamble.NCCircuit.DontTouchNetCount;

        /// <summary>
        /// Rechecks hardware authorisation on every read.
        /// </summary>
        public bool XJLinkAvailable => m_hardwareHelper.CheckHardwareAuth();

        /// <summary>
        /// Tags the hold handle with the Debug screen id and subscribes to handle release requests,
        /// link plug and unplug, and board init completion and abort; Dispose removes these
        /// subscriptions.
        /// </summary>
        public DebugConnectionTestController(IProjectState state,
                                             IHoldHardwareHandle holdHandle,
                                             IHardwareHelper helper,
                                             ILicenceCheck licenceCheck,
                                             INetTestFactory factory,
                                             ITrstCompiler compiler,
                                             IBoardInitController boardInitController,
                                             Func<Owned<IWaitingDialog>> waitingDialogFactory,
                                             IUiInvoker uiInvoker)
        {
            m_state = state;
            m_hardwareHelper = helper;
            m_licenceCheck = licenceCheck;
            m_factory = factory;
            m_trstCompiler = compiler;
            m_waitingDialogFactory = waitingDialogFactory;
            m_uiInvoker = uiInvoker;

            m_holdHandle = holdHandle;
            m_holdHandle.Tag = ScreenId.Debug;
            m_holdHandle.ReleasingHandle += OnRequestXJLink;
            helper.LinkAdded += LinkPluggedIn;
            helper.LinkRemoved += LinkUnplugged;

            m_boardInitController = boardInitController;
            boardInitController.Aborted += BoardInitAborted;
            boardInitController.Completed += BoardInitCompleted;
        }

        /// <summary>
        /// The output handler is kept for error lines and given to the net test. If the licence
        /// check or handle acquisition fails, the error has already been reported through
        /// ErrorToDisplay and the run ends at once.
        /// </summary>
        public void Start(IOutputHandler outputHandler)
        {
            m_outputHandler = outputHandler;

            if (!GetXJLink())
            {
                RunFinished(this, EventArgs.Empty);
                return;
            }

            if (m_boardInitController.Active)
            {
                try
                {
                    m_initialising = true;
                    // Board init gets the device and a teleported copy of the handle; the run
                    // continues in BoardInitCompleted or ends in BoardInitAborted.
                    m_boardInitController.RunBoardInitFunctions(m_handle.Device, m_handle.Teleport(0, false));
                }
                catch (Exception e) when (IsSetupException(e))
                {
                    // Only the setup exception types listed in IsSetupException are caught. The
                    // handle is taken back if the board init controller still holds one, and only
                    // then is the run ended.
                    m_outputHandler.WriteErrorLine(e.Message);
                    ITeleportData data = m_boardInitController.ReturnHandle();
                    if (data != null)
                    {
                        m_handle.Materialise(data);
                    }

                    StopRunningDuringSetup();
                }
            }
            else
            {
                StartTest();
            }
        }

        /// <summary>
        /// Exception types that end the run during board init setup instead of propagating out of
        /// Start.
        /// </summary>
        private static bool IsSetupException(Exception e) =>
            e is HardwareException ||
            e is HardwareAcquisitionException ||
            e is XJEaseException ||
            e is FileDebugException;

        private void BoardInitAborted(object sender, EventArgs e)
        {
            StopRunningDuringSetup();
        }

        private void StopRunningDuringSetup()
        {
            // Goes through the UI invoker, so clearing the flag, releasing the handle and raising
            // RunFinished happen there whichever thread aborted or threw.
            m_uiInvoker.Post(() =>
            {
                m_initialising = false;
                FreeXJLink();
                RunFinished?.Invoke(this, EventArgs.Empty);
            });
        }

        private void BoardInitCompleted(object sender, EventArgs e)
        {
            // Global variable values from the board init runtime are saved before the test starts,
            // so the sequence runner in RunCore can be given them.
            if (m_boardInitController.CurrentRuntime != null)
            {
                m_globals = new PersistedGlobalVariables(m_state.Engine.Symbols.GlobalVariables);
                m_globals.Save(m_boardInitController.CurrentRuntime);
            }

            // Runs after the save above: the handle is materialised back and the test started
            // through the UI invoker.
            m_uiInvoker.Post(() =>
            {
                m_initialising = false;
                m_handle.Materialise(m_boardInitController.ReturnHandle());
                StartTest();
            });
        }

        private void StartTest()
        {
            m_task = RunAsync();
        }

        /// <summary>
        /// RunCore runs on a separate task; RunFinished is raised in the finally block, so
        /// listeners hear of the end even if RunCore throws.
        /// </summary>
        private async Task RunAsync()
        {
            try
            {
                await Task.Factory.StartNew(() => RunCore());
            }
            finally
            {
                RunFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disposal order is net test, keyboard, then sequence runner, all before the finally block
        /// frees the handle. Only ConnTestException and HardwareException messages are written as
        /// errors; other exceptions still pass through the finally block and then fault the task.
        /// </summary>
        private void RunCore()
        {
            string errorText = null;

            try
            {
                using (var sr = m_trstCompiler.AssignSequenceRunner(m_handle, m_globals))
                {
                    using (var keyboard = new Keyboard(m_keyboardInput))
                    {
                        // The net test is also stored in m_netTest, so ReceivedUserInput and
                        // RunNetsTest can reach it.
                        using (INetTest netTest = m_netTest = m_factory.Create(m_handle, keyboard))
                        {
                            m_netTest.OutputHandler = m_outputHandler;
                            // Set only after the net test exists, so handle release is refused
                            // from here until the finally block.
                            m_isRunning = true;
                            RunNetsTest();
                        }
                    }
                }
            }
            catch (ConnTestException ex)
            {
                errorText = ex.Message;
            }
            catch (HardwareException ex)
            {
                errorText = ex.Message;
            }
            finally
            {
                if (errorText != null)
                {
                    m_outputHandler.WriteErrorLine(errorText);
                }

                // Runs whether the test ended normally or with an error, so the handle is released
                // and later keys are ignored.
                m_isRunning = false;
                FreeXJLink();
                m_netTest = null;
            }
        }

        /// <summary>
        /// Characters are dropped when no net test exists. Otherwise each one is written to the
        /// pipe as a one-character string for the net test's keyboard to read.
        /// </summary>
        public void ReceivedUserInput(char typedChar)
        {
            try
            {
                if (m_netTest != null)
                {
                    m_keyboardInput.Input(typedChar.ToString());
                }
            }
            catch (ConnTestRuntimeException ex)
            {
                m_outputHandler.WriteErrorLine("Cannot receive user input: " + ex.Message);
            }
        }

        /// <summary>
        /// The export is stamped with the current local time, and the method returns the errors the
        /// exporter collected.
        /// </summary>
        public IEnumerable<Error> ExportOutputToFile(string fileName, string htmlOutput, HtmlSnippets snippets)
        {
            TestOutputExporter exporter = new TestOutputExporter(fileName, m_state);
            exporter.Export(htmlOutput, DateTime.Now, snippets);
            return exporter.Errors;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Removes the subscriptions made in the constructor, detaches the output handler from the
        /// board init controller and disposes the keyboard pipe.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_holdHandle.ReleasingHandle -= OnRequestXJLink;
                m_hardwareHelper.LinkAdded -= LinkPluggedIn;
                m_hardwareHelper.LinkRemoved -= LinkUnplugged;
                m_boardInitController.Aborted -= BoardInitAborted;
                m_boardInitController.RemoveOutputHandler(m_outputHandler);
                m_boardInitController.Aborted -= BoardInitAborted;
                m_boardInitController.Completed -= BoardInitCompleted;
                m_keyboardInput.Dispose();
            }
        }

        /// <summary>
        /// The licence is checked first. A failed check or acquisition is reported through
        /// ErrorToDisplay, only when it has subscribers, and returns false.
        /// </summary>
        private bool GetXJLink()
        {
            if (!LicenceCheck())
            {
                return false;
            }

            try
            {
                m_handle = m_holdHandle.AcquireHandle();
                return true;
            }
            catch (HardwareAcquisitionException e)
            {
                if (ErrorToDisplay != null)
                {
                    ErrorToDisplay(this, new ErrorMessageEventArgs("Error Accessing XJLink", e.Message));
                }

                return false;
            }
        }

        private void FreeXJLink()
        {
            m_hardwareHelper.ReleaseHardwareHandle();
        }

        /// <summary>
        /// Refuses any request to take the handle away while a test is running.
        /// </summary>
        private void OnRequestXJLink(object sender, ReleasingHandleEventArgs e)
        {
            e.Cancel = m_isRunning;
        }

        /// <summary>
        /// When the licence is missing, the hardware handle is also released before false is
        /// returned.
        /// </summary>
        private bool LicenceCheck()
        {
            if (!m_licenceCheck.Checkout(MELMELIA.Hwif.AuthModule.XJRunner, false))
            {
                if (ErrorToDisplay != null)
                {
                    ErrorToDisplay(this, new ErrorMessageEventArgs("Error Accessing XJLink", "The required XJRunner licence was not found"));
                }

                m_hardwareHelper.ReleaseHardwareHandle();

                return false;
            }

            return true;
        }

        private void RunNetsTest()
        {
            // Null-conditional, because m_netTest is cleared when a run ends.
            m_netTest?.SetupAndRun();
        }

        /// <summary>
        /// Passes the plug-in event on only if the link passes the hardware authorisation check.
        /// </summary>
        private void LinkPluggedIn(object sender, EventArgs e)
        {
            if (XJLinkPluggedIn != null && m_hardwareHelper.CheckHardwareAuth())
                XJLinkPluggedIn(this, EventArgs.Empty);
        }

        private void LinkUnplugged(object sender, EventArgs e)
        {
            // Stop is called before listeners are told the link has gone.
            Stop();

            if (XJLinkUnplugged != null)
                XJLinkUnplugged(this, EventArgs.Empty);
        }
    }
}
