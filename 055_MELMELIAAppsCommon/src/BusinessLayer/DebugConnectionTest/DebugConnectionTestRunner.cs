/*
 * Runs the debug connection test on acquired hardware. Start checks the licence and acquires the
 * handle, optionally runs board initialisation functions first, then runs the net test on a
 * background task and raises RunFinished when it ends. Board init finishes through the Completed
 * or Aborted events; their handlers post back through IUiInvoker before starting the test or
 * releasing the hardware. Typed characters go to the board-init handler, the TRST handler and,
 * while a net test exists, a piped keyboard source that the test reads from. The ReleasingHandle
 * request is cancelled while the test runs.
 */
using Autofac;
using Autofac.Features.OwnedInstances;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELMELIA.AppsCommon.BusinessLayer.Running;
using MELMELIA.AppsCommon.Output.Logging;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.ConnectionTest.NetTest;
using MELMELIA.Controls.Threading;
using IWaitingDialog = MELMELIA.Controls.Dialogs.IWaitingDialog;
using MELMELIA.Errors;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.IO;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
    [Lifetime(Lifetimes.DebugConnectionTestScope)]
    public partial class DebugConnectionTestRunner : IDebugConnectionTestRunner, IDisposable
    {
        public event EventHandler RunFinished;

        public event EventHandler<ErrorMessageEventArgs> ErrorToDisplay;

        public event EventHandler XJLinkPluggedIn;

        public event EventHandler XJLinkUnplugged;

        private readonly IVariantAwareProjectStateService m_stateService;
        private readonly IHoldHardwareHandle m_holdHandle;
        private readonly IHardwareHelper m_hardwareHelper;
        private readonly ILicenceCheck m_licenceCheck;
        private readonly INetTestFactory m_factory;
        private readonly ITrstCompiler m_trstCompiler;
        private readonly IBoardInitController m_boardInitController;
        private readonly Func<Owned<IWaitingDialog>> m_waitingDialogFactory;
        private readonly IUiInvoker m_uiInvoker;
        private readonly BoardInitialisationUserInteractionHandler m_boardInitUiHandler;
        private readonly TrstUserInteractionHandler m_trstUiHandler;

        /// <summary>
        /// Acquired in GetXJLink and shared by board init, the TRST sequence runner and the net
        /// test; the hardware is released through m_hardwareHelper.
        /// </summary>
        private HardwareHandle m_handle;
        /// <summary>
        /// Global variables saved from the board-init runtime and handed to the TRST sequence
        /// runner in RunCore.
        /// </summary>
        private PersistedGlobalVariables m_globals;
        /// <summary>
        /// True only while the net test is inside RunCore's using block; OnRequestXJLink reads it
        /// to refuse releasing the hardware.
        /// </summary>
        private bool m_isRunning;
        /// <summary>
        /// Set during RunCore so ReceivedUserInput knows to feed the keyboard pipe; cleared in
        /// RunCore's finally.
        /// </summary>
        private INetTest m_netTest;
        private Task m_task;
        /// <summary>
        /// True from the start of board init until its abort or completion is handled in the posted
        /// callback.
        /// </summary>
        private bool m_initialising;
        /// <summary>
        /// Checked once in RunCore after setup; when set, the test is reported as aborted instead
        /// of run. StartTest clears it.
        /// </summary>
        private bool m_stopFlag;
        private IOutputHandler m_outputHandler;
        private Profile m_currentlySelectedProfile;

        /// <summary>
        /// ReceivedUserInput writes into this pipe, and the Keyboard given to each net test reads
        /// from it.
        /// </summary>
        private readonly PipeKeyboardSource m_keyboardInput = new PipeKeyboardSource();

        public DebugConnectionTestRunner(
            IVariantAwareProjectStateService stateService,
            IHoldHardwareHandle holdHandle,
            IHardwareHelper helper,
            ILicenceCheck licenceCheck,
            INetTestFactory factory,
            ITrstCompiler compiler,
            IBoardInitController boardInitController,
            Func<Owned<IWaitingDialog>> waitingDialogFactory,
            IUiInvoker uiInvoker)
        {
            m_stateService = stateService;
            m_hardwareHelper = helper;
            m_licenceCheck = licenceCheck;
            m_factory = factory;
            m_trstCompiler = compiler;
            m_waitingDialogFactory = waitingDialogFactory;
            m_uiInvoker = uiInvoker;

            // Both handlers are created here rather than injected, and this class disposes them.
            m_boardInitUiHandler = new BoardInitialisationUserInteractionHandler(boardInitController);
            m_trstUiHandler = new TrstUserInteractionHandler(compiler);

            m_holdHandle = holdHandle;
            // The hold handle is tagged with this screen, and OnRequestXJLink answers its
            // ReleasingHandle requests.
            m_holdHandle.Tag = ScreenId.DebugCoverage;
            m_holdHandle.ReleasingHandle += OnRequestXJLink;

            helper.LinkAdded += LinkPluggedIn;
            helper.LinkRemoved += LinkUnplugged;

            m_boardInitController = boardInitController;
            boardInitController.Aborted += BoardInitAborted;
            boardInitController.Completed += BoardInitCompleted;
        }

        /// <summary>
        /// Read from the current preamble on each access.
        /// </summary>
        public int DontTouchNetCount => m_stateService.GetPreamble().NCCircuit.DontTouchNetCount;

        /// <returns>true if XJLink is present; false otherwise.</returns>
        public bool XJLinkAvailable => m_hardwareHelper.CheckHardwareAuth();

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Reverses the constructor's subscriptions and disposes the owned handlers and the
                // keyboard pipe. There is no disposed flag, so a second call repeats the steps.
                m_holdHandle.ReleasingHandle -= OnRequestXJLink;

                m_hardwareHelper.LinkAdded -= LinkPluggedIn;
                m_hardwareHelper.LinkRemoved -= LinkUnplugged;

                m_boardInitController.Aborted -= BoardInitAborted;
                m_boardInitController.RemoveOutputHandler(m_outputHandler);
                m_boardInitController.Aborted -= BoardInitAborted;
                m_boardInitController.Completed -= BoardInitCompleted;

                m_boardInitUiHandler.Dispose();
                m_trstUiHandler.Dispose();

                m_keyboardInput.Dispose();
            }
        }

        public void Start(IDisplayUserInteraction ui)
        {
            // The output handler is stored first so that later errors, including board-init setup
            // errors, go to this display.
            m_outputHandler = ui.OutputHandler;

            m_boardInitUiHandler.Attach(ui);
            m_trstUiHandler.Attach(ui);

            // Without a licence or hardware, RunFinished is raised at once so the caller's screen
            // resets.
            if (!GetXJLink())
            {
                RunFinished?.Invoke(this, EventArgs.Empty);
                return;
            }

            m_handle.ApplySigGenInitialFrequency();

            // When board init is active, the test starts later from BoardInitCompleted; otherwise
            // it starts straight away.
            if (m_boardInitController.Active)
            {
                try
                {
                    // Always use flyover/safe pin map for all board init logic.
                    m_handle.SetupSafePinMap(m_handle.PinMap);

                    m_initialising = true;
                    // The handle's state is passed to board init through Teleport and comes back
                    // through ReturnHandle, which Materialise then applies.
                    m_boardInitController.RunBoardInitFunctions(m_handle.Device, m_handle.Teleport(0, false));
                }
                catch (Exception e) when (IsSetupException(e))
                {
                    // On a setup failure, the message is written out, the handle state is taken
                    // back if board init still holds it, and the run ends the same way as an
                    // abort.
                    m_outputHandler.WriteErrorLine(e.Message);
                    ITeleportData handleData = m_boardInitController.ReturnHandle();
                    if (handleData != null)
                    {
                        m_handle.Materialise(handleData);
                    }
                    StopRunningDuringSetup();
                }
            }
            else
            {
                StartTest();
            }
        }

        public void SetProfile(Profile profile)
        {
            m_currentlySelectedProfile = profile;
        }

        /// <summary>
        /// Only these four exception types count as setup failures; any other exception propagates
        /// out of Start.
        /// </summary>
        private static bool IsSetupException(Exception e)
        {
            return e is HardwareException
                || e is HardwareAcquisitionException
                || e is XJEaseException
                || e is FileDebugException;
        }

        private void BoardInitAborted(object sender, EventArgs e)
        {
            StopRunningDuringSetup();
        }

        private void StopRunningDuringSetup()
        {
            // The flag reset, hardware release and RunFinished all run inside the posted delegate,
            // including when the call comes from the board-init Aborted event.
            m_uiInvoker.Post(() =>
                             {
                                 m_initialising = false;
                                 FreeXJLink();
                                 RunFinished?.Invoke(this, EventArgs.Empty);
                             });
        }

        private void BoardInitCompleted(object sender, EventArgs e)
        {
            // Globals are captured only when board init left a runtime behind, and they are saved
            // from it before the handle is returned.
            if (m_boardInitController.CurrentRuntime != null)
            {
                m_globals = new PersistedGlobalVariables(m_stateService.GetEngine().Symbols.GlobalVariables);
                m_globals.Save(m_boardInitController.CurrentRuntime);
            }

            // Materialising the handle and starting the test run inside the posted delegate, after
            // the flag is cleared.
            m_uiInvoker.Post(() =>
                             {
                                 m_initialising = false;
                                 m_handle.Materialise(m_boardInitController.ReturnHandle());
                                 StartTest();
                             });
        }

        private void StartTest()
        {
            // Resets the stop flag and keeps the task. RunFinished comes from RunAsync, not from
            // here.
            m_stopFlag = false;
            m_task = RunAsync();
        }

        private async Task RunAsync()
        {
            try
            {
                // RunCore runs through Task.Factory.StartNew. Because of the finally, RunFinished
                // is raised whether RunCore returns or throws.
                await Task.Factory.StartNew(RunCore);
            }
            finally
            {
                RunFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RunCore()
        {
            string message = null;

            try
            {
                // The using blocks dispose in reverse order: the net test, then the keyboard, then
                // the sequence-runner assignment. m_netTest is set here so typed input can reach
                // the pipe while the test runs.
                using (m_trstCompiler.AssignSequenceRunner(m_handle, m_globals))
                using (var keyboard = new Keyboard(m_keyboardInput))
                using (INetTest netTest = m_netTest = m_factory.Create(m_handle, keyboard, m_currentlySelectedProfile))
                {
                    netTest.OutputHandler = m_outputHandler;
                    m_isRunning = true;
                    // A stop requested before this point is reported here instead of running the
                    // test.
                    if (m_stopFlag)
                    {
                        m_outputHandler.WriteErrorLine("Debug Connection Test aborted\n");
                    }
                    else
                    {
                        RunNetsTest();
                    }
                }
            }
            catch (ConnTestException ex)
            {
                message = ex.Message;
            }
            catch (HardwareException ex)
            {
                message = ex.Message;
            }
            finally
            {
                // Only ConnTest and hardware errors are written out. The running flag, the
                // hardware and m_netTest are reset in every case.
                if (message != null)
                {
                    m_outputHandler.WriteErrorLine(message);
                }
                m_isRunning = false;
                FreeXJLink();
                m_netTest = null;
            }
        }

        public void ReceivedUserInput(char typedChar)
        {
            try
            {
                // Every character goes to both UI handlers; the board-init handler drops it unless
                // one of its runtimes exists.
                m_boardInitUiHandler.UserInput(typedChar);
                m_trstUiHandler.UserInput(typedChar);

                if (m_netTest != null)
                {
                    // Sent as a one-character string into the pipe that the net test's Keyboard
                    // reads.
                    m_keyboardInput.Input(typedChar.ToString());
                }
            }
            catch (ConnTestRuntimeException e)
            {
                m_outputHandler.WriteErrorLine("Cannot receive user input: " + e.Message);
            }
        }

        /// <summary>
        /// Stamps the export with the current local time and returns the exporter's collected
        /// errors instead of throwing them.
        /// </summary>
        public IEnumerable<Error> ExportOutputToFile(string fileName, string htmlOutput, HtmlSnippets snippets)
        {
            var exporter = new TestOutputExporter(fileName, m_stateService.GetState());
            exporter.Export(htmlOutput, DateTime.Now, snippets);
            return exporter.Errors;
        }

        private bool GetXJLink()
        {
            // On licence failure, LicenceCheck has already raised ErrorToDisplay and released the
            // hardware.
            if (!this.LicenceCheck())
            {
                return false;
            }

            try
            {
                m_handle = m_holdHandle.AcquireHandle();
                return true;
            }
            catch (HardwareAcquisitionException ex)
            {
                ErrorToDisplay?.Invoke(this, new ErrorMessageEventArgs("Error Accessing XJLink", ex.Message));
                return false;
            }
        }

        private void FreeXJLink()
        {
            m_hardwareHelper.ReleaseHardwareHandle();
        }

        private void OnRequestXJLink(object sender, ReleasingHandleEventArgs e)
        {
            // Refuses the release while the test runs; outside a run, the handle can be taken.
            e.Cancel = m_isRunning;
        }

        private bool LicenceCheck()
        {
            // On failure the user is told, and the hardware handle is released before returning
            // false.
            if (!m_licenceCheck.Checkout(AuthModule.XJRunner, false))
            {
                ErrorToDisplay?.Invoke(this, new ErrorMessageEventArgs("Error Accessing XJLink",
                                                                       "The required XJRunner licence was not found"));
                m_hardwareHelper.ReleaseHardwareHandle();
                return false;
            }

            return true;
        }

        private void RunNetsTest()
        {
            m_netTest?.SetupAndRun();
        }

        private void LinkPluggedIn(object sender, EventArgs e)
        {
            // Raised only when someone listens and CheckHardwareAuth passes for the newly added
            // link.
            if (XJLinkPluggedIn != null && m_hardwareHelper.CheckHardwareAuth())
            {
                XJLinkPluggedIn(this, EventArgs.Empty);
            }
        }

        private void LinkUnplugged(object sender, EventArgs e)
        {
            // Stop runs before XJLinkUnplugged, so the test is halted before listeners react.
            Stop();
            XJLinkUnplugged?.Invoke(this, EventArgs.Empty);
        }
    }
}
