/*
 * Recomputes transmission-line impedance on a background task after each stackup data transaction
 * and queues the resulting model writes instead of applying them. PostProcessDataChanges moves
 * Status from ReadyToRun to Running and walks the enabled lines, and each recalculation registers
 * actions in the shared recorder. On the captured synchronization context the run then ends as
 * Done, which raises Completed, and an ImpedanceProfileComputedMessage is sent. CommitChanges
 * replays the queued actions only when Status is Done. A further run starts only from ReadyToRun,
 * so SetReadyToRun or an empty stackup must reset the status first, and every action also writes
 * to the line's symmetric partner.
 */
namespace Melnotro.LayerStackManager.Implementation.Editors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Melnotro.Data.Dimensional;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Composition;
    using Melnotro.Infrastructure.Data;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Messaging;
    using Melnotro.LayerStackManager.Messages;
    using Melnotro.LayerStackManager.Services;

    /// <summary>
    /// Extends the base calculator by overriding RecalculateTransmissionLine so that results become
    /// recorded actions. The status, recorder and timeout belong to each instance, while lockObject
    /// is shared by all of them.
    /// </summary>
    internal class BackgroundTransmissionLineCalculator : TransmissionLineCalculator,
                                                          IBackgroundTransmissionLineCalculator
    {
        /// <summary>
        /// Static, so one lock covers every instance. It guards only the status check and the task
        /// start in PostProcessDataChanges and is released before the background work runs.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// Timeout in milliseconds that CommitChanges installs after the first committed run.
        /// </summary>
        private readonly int defaultTimeout = 2000;
        /// <summary>
        /// Resolved from the document container in the constructor. It stays null when the document
        /// or container is null or TryResolve finds nothing, and then no completion message is
        /// sent.
        /// </summary>
        private IMessenger messenger;
        /// <summary>
        /// Holds the pending model updates of the current run. It is cleared when a run starts and
        /// after a commit.
        /// </summary>
        private TransmissionActionRecorder recorder = new TransmissionActionRecorder();
        private CalculatorStatus status;

        #region Constructor
        public BackgroundTransmissionLineCalculator(IStackupDocumentInternal document) : base(document)
        {
            Status = CalculatorStatus.ReadyToRun;
            // A value of 0 means no cancellation timeout, so the first run has no time limit.
            TimeoutDelayInMS = 0;
            if (document != null)
            {
                messenger = document.GetDocumentContainer()?.TryResolve<IMessenger>();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Zero or negative means no limit. A positive value arms a CancellationTokenSource at the
        /// start of each run.
        /// </summary>
        public int TimeoutDelayInMS { get; set; }

        /// <summary>
        /// IsBusy, IsTimeOut and IsDone each test one Status value, so ReadyToRun makes all three
        /// false.
        /// </summary>
        public bool IsBusy
        {
            get { return Status == CalculatorStatus.Running; }
        }

        public bool IsTimeOut
        {
            get { return Status == CalculatorStatus.TimeOut; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the enabled lines in stackup order, but skips the line that
        /// GetSymmetricTransmissionLine returns for a kept line in a symmetric stack if that line
        /// comes later. Example: with lines A then A', where A' is returned for A, A is kept and A'
        /// goes into ignored. Only A is calculated, and the recorded actions copy its results to
        /// A'.
        /// </summary>
        private IEnumerable<ITransmissionLine> FindTransmissionLinesToProcess(IStackup stackup)
        {
            var tlines = stackup.TransmissionLines
                                .Where(x => x.IsEnabled);

            var result = new List<ITransmissionLine>();
            var ignored = new HashSet<ITransmissionLine>();
            foreach (var tline in tlines)
            {
                if (ignored.Contains(tline))
                    continue;

                result.Add(tline);
                // A missing stack or a non-symmetric one yields false, so the partner is not
                // looked up.
                if (stackup.Stacks.Dictionary.GetOrDefault(tline.Id.StackId)?.IsSymmetric ?? false)
                {
                    var symmetric = stackup.GetSymmetricTransmissionLine(tline.Id);
                    if (symmetric != null)
                    {
                        ignored.Add(symmetric);
                    }
                }
            }
            return result;
        }

        public bool IsDone
        {
            get { return Status == CalculatorStatus.Done; }
        }

        #endregion
        #region Events

        public event EventHandler Completed;
        #endregion

        /// <summary>
        /// Setting the same value does nothing, so Completed fires only on a change into Done. A
        /// run that ends in TimeOut never raises it.
        /// </summary>
        internal CalculatorStatus Status
        {
            get { return status; }
            set
            {
                if (status == value)
                    return;
                status = value;
                if (status == CalculatorStatus.Done)
                {
                    Completed?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Starts a run only when the stackup has lines and Status is ReadyToRun; a Running, Done
        /// or TimeOut status makes the call return without doing any work. The method returns as
        /// soon as the task is scheduled and does not wait for it.
        /// </summary>
        public override void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            try
            {
                Monitor.Enter(lockObject);
                // With no lines there is nothing to calculate. The status is reset, which also
                // lets the next transaction that has lines start a run.
                if (transactionContext.Stackup.TransmissionLines.Count == 0)
                {
                    Status = CalculatorStatus.ReadyToRun;
                    return;
                }

                if (Status != CalculatorStatus.ReadyToRun)
                {
                    return;
                }

                // Drops actions left over from a run that never reached a commit, such as a
                // TimeOut run.
                recorder.Clear();
                Status = CalculatorStatus.Running;

                var tokenSource = new CancellationTokenSource();
                // Example: with TimeoutDelayInMS at 2000, the token is cancelled two seconds after
                // this point. The loop checks the token only between lines, so a line that is
                // already calculating is not interrupted.
                if (TimeoutDelayInMS > 0)
                {
                    tokenSource = new CancellationTokenSource(TimeSpan.FromMilliseconds(TimeoutDelayInMS));
                }

                var token = tokenSource.Token;
                // Captured on the calling thread so that the end of the run, meaning the Done
                // status and the message, is marshalled back to it.
                var context = SynchronizationContext.Current;
                Task.Run(() =>
                {
                    try
                    {
                        var hasTimedOut = false;
                        // Once the token is cancelled, hasTimedOut stays true for every later
                        // line. Those lines are still passed to the base class with that flag
                        // rather than skipped.
                        foreach (var transmissionLine in FindTransmissionLinesToProcess(transactionContext.Stackup))
                        {
                            if (token.IsCancellationRequested)
                            {
                                Status = CalculatorStatus.TimeOut;
                                hasTimedOut = true;
                            }
                            PostProcessTransmissionLineChanges(transactionContext, transmissionLine, hasTimedOut);
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while walking the lines also ends the run as TimeOut, so
                        // it is neither Done nor committed.
                        Status = CalculatorStatus.TimeOut;
                    }

                    // Send blocks the background task until the delegate has run on the captured
                    // context.
                    context.Send(state =>
                    {
                        try
                        {
                            // Only a run that is still Running becomes Done. A TimeOut run keeps
                            // its status, and its recorded actions are not committed.
                            if (Status == CalculatorStatus.Running)
                            {
                                Status = CalculatorStatus.Done;
                            }
                        }
                        finally
                        {
                            // Placed in finally, so the message goes out whether the run ended
                            // Done or TimeOut, or a Completed handler threw.
                            messenger?.Send(
                                                                        new ImpedanceProfileComputedMessage(
                                                                            this,
                                                                            transactionContext.Document.DocumentId));
                        }
                    }, null);
                });
            }
            finally
            {
                Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Leaves a Running status untouched so an active run is not marked restartable. From Done
        /// or TimeOut it lets the next PostProcessDataChanges start a run.
        /// </summary>
        public void SetReadyToRun()
        {
            if (Status == CalculatorStatus.Running)
            {
                return;
            }

            Status = CalculatorStatus.ReadyToRun;
        }

        /// <summary>
        /// Records the new configuration and type name for the line, then decides whether its
        /// impedance must be recomputed. All results and errors are recorded as actions, and
        /// nothing is written to the model here. If updateOnly is set or the document is loading,
        /// the method stops after the configuration actions.
        /// </summary>
        protected override void RecalculateTransmissionLine(
                                                            IStackupDataTransactionContext transactionContext,
                                                            ITransmissionLine transmissionLine,
                                                            bool updateOnly = false)
        {
            var impedanceProfile = transactionContext.Stackup.ImpedanceProfiles
                                                     .GetByKey(transmissionLine.Id.ProfileId);

            var impedanceProfileState =
                transactionContext.TransactionStateTracker.GetState(impedanceProfile);
            // True only when the transaction changed the profile's Impedance property. It is null
            // when there is no state, and the comparisons with true treat that as false.
            var isImpedanceModified = impedanceProfileState?.GetModifiedProperties()?.Contains(
                                                                                               nameof(
                                                                                                   impedanceProfile
                                                                                                   .Impedance));

            var isFabLayerStackLinkBroken = false;
            try
            {
                var stack = transactionContext.Stackup.Stacks.GetByKey(transmissionLine.Id.StackId);

                var transmissionLineState =
                    transactionContext.TransactionStateTracker.GetState(transmissionLine);
                var isCalcModeModified =
                    transmissionLineState?.GetModifiedProperties()?.Contains(nameof(transmissionLine.CalcMode));

                var config = BuildTLConfiguration(transmissionLine.Id);
                if (config == null)
                {
                    // Thrown inside the try so the catch below records it as the line's
                    // calculation error.
                    throw new Exception("Invalid transmission line configuration");
                }

                // Registered first, so on commit the configuration and type name are written
                // before any electric parameters.
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineConfiguration(
                                                                      transactionContext,
                                                                      transmissionLine.Id,
                                                                      config));
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineTlTypeName(
                                                                      transactionContext,
                                                                      transmissionLine.Id,
                                                                      GetTLTypeName(config)));

                if (updateOnly || Document.IsLoadingNewDocumentData)
                {
                    return;
                }

                // Because && binds tighter than ||, a recalculation runs in three cases. The first
                // is when the mode is not None and either a result is missing or an input changed:
                // profile impedance, calc mode, roughness, or a roughness model that differs from
                // the document's. The second is when the transaction scope is
                // ConfigurationWithSketch, whatever the mode. The third is when the mode is not
                // None and the new configuration differs from the stored TLConfig. Example: a
                // single-ended line with Z null recalculates even if nothing changed.
                if (transmissionLine.CalcMode != TLCalculationMode.None &&
                    (transmissionLine.IsDifferential && transmissionLine.ElectricParameters.Zdif == null ||
                     !transmissionLine.IsDifferential && transmissionLine.ElectricParameters.Z == null ||
                     isImpedanceModified == true ||
                     transactionContext.Stackup.RoughnessModelType != Document.Stackup.RoughnessModelType ||
                     isCalcModeModified == true ||
                     GetIsRoughnessModified(transactionContext)) ||
                     Equals(transactionContext.TransactionScopeContext, TransmissionCalculationType.ConfigurationWithSketch) ||
                                    !Equals(config, transmissionLine.TLConfig) && transmissionLine.CalcMode != TLCalculationMode.None)
                {
                    // Passes a clone so the line's current parameters are not modified. The nested
                    // calls may throw, which skips the two steps below.
                    RecalculateTransmissionLine(
                                                                                transactionContext,
                                                                                transmissionLine,
                                                                                impedanceProfile,
                                                                                config,
                                                                                transmissionLine.ElectricParameters
                                                                                                .Clone());
                    // Set only after a successful recalculation; it triggers the impedance error
                    // update at the end.
                    isFabLayerStackLinkBroken = true;
                    // A null error clears any message left by an earlier failure.
                    recorder.RegisterAction(
                                                                      new UpdateTransmissionLineCalculationError(
                                                                          transactionContext,
                                                                          transmissionLine.Id,
                                                                          null));
                }
            }
            catch (ImpedanceCalculationException ex)
            {
                // A failed calculation in an active mode replaces the results with empty
                // parameters so stale values are not kept. The error text gets the calculator
                // prefix.
                if (transmissionLine.CalcMode != TLCalculationMode.None)
                {
                    recorder.RegisterAction(
                                                                      new UpdateTransmissionLineElectricParameters(
                                                                          transactionContext,
                                                                          transmissionLine.Id,
                                                                          new TLElectricParameters()));
                }
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineCalculationError(
                                                                      transactionContext,
                                                                      transmissionLine.Id,
                                                                      "Impedance calculator error: " + ex.Message));
            }
            catch (Exception ex)
            {
                // Any other failure is recorded the same way but with the bare message. This
                // includes a missing calculator, an invalid configuration, or an empty trace list
                // that First or Last rejects.
                if (transmissionLine.CalcMode != TLCalculationMode.None)
                {
                    recorder.RegisterAction(
                                                                      new UpdateTransmissionLineElectricParameters(
                                                                          transactionContext,
                                                                          transmissionLine.Id,
                                                                          new TLElectricParameters()));
                }
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineCalculationError(
                                                                      transactionContext,
                                                                      transmissionLine.Id,
                                                                      ex.Message));
            }

                        // Reached after both success and failure. The impedance error is refreshed
                        // when the mode is None, after a recalculation, or when the profile
                        // impedance changed. A failure with unchanged impedance leaves it as it
                        // is.
                        if (transmissionLine.CalcMode == TLCalculationMode.None ||
                                    isFabLayerStackLinkBroken || isImpedanceModified == true)
            {
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineCalculationImpedanceError(transactionContext,
                                                                                                                      impedanceProfile, transmissionLine));
            }
        }

        /// <summary>
        /// Tries the simple calculator when ShouldUseSimpleCalculator selects it and falls back to
        /// the advanced one if that attempt throws. Failures of the advanced calculator propagate
        /// to the caller's catch blocks.
        /// </summary>
        private void RecalculateTransmissionLine(
                                                 IStackupDataTransactionContext transactionContext,
                                                 ITransmissionLine transmissionLine,
                                                 IImpedanceProfile impedanceProfile,
                                                 TLConfig config,
                                                 TLElectricParameters parameters)
        {
            var useSimpleCalculator = ShouldUseSimpleCalculator(transmissionLine, impedanceProfile, config);

            var impedanceCalculator = useSimpleCalculator
                                                                                        ? Document.ImpedanceCalculatorComponent?.GetCalculator()
                                                                                        : (IImpedanceCalculator)Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();
            var calculatorExceptionOccured = false;
            
            try
            {
                RecalculateTransmissionLine(
                                                                    impedanceCalculator,
                                                                    transactionContext,
                                                                    transmissionLine,
                                                                    impedanceProfile,
                                                                    config,
                                                                    parameters);
            }
            catch (Exception)
            {
                // Swallows the exception only when the simple calculator was used. With the
                // advanced one the exception is rethrown and the finally does nothing, because the
                // flag is false. A null simple calculator also lands here, since the inner method
                // throws for it.
                calculatorExceptionOccured = useSimpleCalculator;
                if (!calculatorExceptionOccured)
                    throw;
            }
            finally
            {
                if (calculatorExceptionOccured)
                {
                    // The retry runs in finally, after the catch has handled the first error, so
                    // an exception from the advanced calculator leaves this method. It reuses
                    // parameters unchanged, because the inner method works on its own clone.
                    var tempImpedanceCalculator = Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();
                    
                    RecalculateTransmissionLine(
                                                                        tempImpedanceCalculator,
                                                                        transactionContext,
                                                                        transmissionLine,
                                                                        impedanceProfile,
                                                                        config,
                                                                        parameters);
                }
            }

        }

        /// <summary>
        /// Runs the calculator for the line's calc mode and records the resulting parameters; a
        /// mode with no case, such as None, records nothing. Each case registers actions only after
        /// the calculator returns, so a throwing calculation leaves the recorder unchanged.
        /// </summary>
        private void RecalculateTransmissionLine(
                                                 IImpedanceCalculator impedanceCalculator,
                                                 IStackupDataTransactionContext transactionContext,
                                                 ITransmissionLine transmissionLine,
                                                 IImpedanceProfile impedanceProfile,
                                                 TLConfig config,
                                                 TLElectricParameters parameters)
        {
            if (impedanceCalculator == null)
            {
                throw new Exception("Impedance calculator is not available");
            }

            // Works on a clone so a failed attempt cannot leave partial values in parameters for
            // the retry.
            var calculatedParameters = parameters?.Clone() ?? new TLElectricParameters();
            var preprocessedConfig = GetPreprocessedConfig(config);
            switch (transmissionLine.CalcMode)
            {
                case TLCalculationMode.ForwardToValue:
                    impedanceCalculator.CalculateForward(preprocessedConfig, calculatedParameters);

                    recorder.RegisterAction(
                                                                          new UpdateTransmissionLineElectricParameters(
                                                                              transactionContext,
                                                                              transmissionLine.Id,
                                                                              calculatedParameters));

                    break;
                case TLCalculationMode.CalcWidthToZ:
                    // The profile target goes into Zo at half its value for a differential pair
                    // and into Z otherwise. Example: a 100 ohm differential target sets Zo to 50.
                    if (transmissionLine.IsDifferential)
                    {
                        calculatedParameters.Zo = impedanceProfile.Impedance * 0.5;
                    }
                    else
                    {
                        calculatedParameters.Z = impedanceProfile.Impedance;
                    }

                    // The reverse solve runs on a copy in which every signal trace's BaseWidth is
                    // zero. The solved geometry is read back from that copy, not from
                    // preprocessedConfig.
                    var configWithClearedTraceWidth = preprocessedConfig.Clone();
                    foreach (var trace in configWithClearedTraceWidth.SignalTraces)
                    {
                        trace.BaseWidth = LengthValue.Zero;
                    }

                    impedanceCalculator.CalculateReverse(configWithClearedTraceWidth, calculatedParameters);

                    recorder.RegisterAction(
                                                                          new UpdateTransmissionLineElectricParameters(
                                                                              transactionContext,
                                                                              transmissionLine.Id,
                                                                              calculatedParameters));
                    UpdateReverseResults(transactionContext, transmissionLine, configWithClearedTraceWidth);

                    break;
                case TLCalculationMode.CalcGapToZdif:
                    if (transmissionLine.IsDifferential)
                    {
                        calculatedParameters.Zo = impedanceProfile.Impedance * 0.5;
                    }
                    else
                    {
                        calculatedParameters.Z = impedanceProfile.Impedance;
                    }

                    var configWithClearedClearance = preprocessedConfig.Clone();
                    // Zeroes the right clearance of the first trace and the left clearance of the
                    // last; with a single trace both belong to the same trace. First and Last
                    // throw on an empty trace list, and the caller's catch records that as an
                    // error.
                    configWithClearedClearance.SignalTraces.First().ClearanceRight = LengthValue.Zero;
                    configWithClearedClearance.SignalTraces.Last().ClearanceLeft = LengthValue.Zero;
                    impedanceCalculator.CalculateReverse(configWithClearedClearance, calculatedParameters);

                    recorder.RegisterAction(
                                                                          new UpdateTransmissionLineElectricParameters(
                                                                              transactionContext,
                                                                              transmissionLine.Id,
                                                                              calculatedParameters));
                    UpdateReverseResults(transactionContext, transmissionLine, configWithClearedClearance);
                    break;
            }
        }

        /// <summary>
        /// Records the solved BaseTraceWidth for every line, and TraceToTraceClearance only for
        /// differential lines.
        /// </summary>
        private void UpdateReverseResults(
                                          IStackupDataTransactionContext transactionContext,
                                          ITransmissionLine transmissionLine,
                                          TLConfig tlconfigWithReversedResult)
        {
            recorder.RegisterAction(
                                                              new UpdateTransmissionLineTraceWidth(
                                                                  transactionContext,
                                                                  transmissionLine.Id,
                                                                  tlconfigWithReversedResult.BaseTraceWidth));
            if (transmissionLine.IsDifferential)
            {
                recorder.RegisterAction(
                                                                  new UpdateTransmissionLineTraceGap(
                                                                      transactionContext,
                                                                      transmissionLine.Id,
                                                                      tlconfigWithReversedResult
                                                                          .TraceToTraceClearance));
            }
        }

        /// <summary>
        /// Applies the queued actions in registration order, but only after a Done run. A Running
        /// or TimeOut status leaves them queued until the next run clears them. After a commit,
        /// later runs are limited to defaultTimeout milliseconds.
        /// </summary>
        void IBackgroundTransmissionLineCalculator.CommitChanges()
        {
            if (Status == CalculatorStatus.Done)
            {
                recorder.RunRecords();
                recorder.Clear();
                TimeoutDelayInMS = defaultTimeout;
            }
        }

        /// <summary>
        /// An ordered list of deferred model writes. It is filled from the background task and
        /// replayed by CommitChanges.
        /// </summary>
        private class TransmissionActionRecorder
        {
            private List<TransmissionAction> actions = new List<TransmissionAction>();

            public void RegisterAction(TransmissionAction action)
            {
                actions.Add(action);
            }

            /// <summary>
            /// Removes the first equal entry; an action that is not in the list is ignored.
            /// </summary>
            public void UnregisterActions(TransmissionAction action)
            {
                if (actions.Contains(action))
                {
                    actions.Remove(action);
                }
            }

            /// <summary>
            /// Runs the actions in registration order. The first action that throws stops the rest,
            /// and its exception is discarded. The list is left as it is; CommitChanges clears it.
            /// </summary>
            public void RunRecords()
            {
                try
                {
                    foreach (var action in actions)
                    {
                        action.Execute();
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Clear()
            {
                actions.Clear();
            }
        }

        /// <summary>
        /// Base action holding the transaction context whose StackupDataModel and Stackup are used
        /// at replay time. Execute does nothing unless it is overridden.
        /// </summary>
        private class TransmissionAction
        {
            public TransmissionAction(IStackupDataTransactionContext context)
            {
                Context = context;
            }

            protected IStackupDataTransactionContext Context { get; }

            public virtual void Execute()
            {
            }
        }

        /// <summary>
        /// Writes the configuration to the line, and the vertically mirrored copy from MirrorV to
        /// the symmetric partner if there is one.
        /// </summary>
        private class UpdateTransmissionLineConfiguration : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly TLConfig config;

            public UpdateTransmissionLineConfiguration(
                                                       IStackupDataTransactionContext context,
                                                       TransmissionLineId id,
                                                       TLConfig config) : base(context)
            {
                this.id = id;
                this.config = config;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineConfiguration(id, config);

                // The partner is looked up when the action runs, not when it was recorded.
                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineConfiguration(symmetric.Id, config.MirrorV());
                }
            }
        }

        /// <summary>
        /// Writes the same type name, unmirrored, to the line and its partner.
        /// </summary>
        private class UpdateTransmissionLineTlTypeName : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly string configName;

            public UpdateTransmissionLineTlTypeName(
                                                    IStackupDataTransactionContext context,
                                                    TransmissionLineId id,
                                                    string configName) : base(context)
            {
                this.id = id;
                this.configName = configName;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineTlTypeName(id, configName);

                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineTlTypeName(symmetric.Id, configName);
                }
            }
        }

        /// <summary>
        /// A null error clears the message on both lines.
        /// </summary>
        private class UpdateTransmissionLineCalculationError : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly string error;

            public UpdateTransmissionLineCalculationError(
                                                          IStackupDataTransactionContext context,
                                                          TransmissionLineId id,
                                                          string error) : base(context)
            {
                this.id = id;
                this.error = error;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineCalculationError(id, error);
                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineCalculationError(symmetric.Id, error);
                }
            }
        }

        /// <summary>
        /// Holds the line and profile objects rather than ids and computes the error with
        /// GetImpedanceError when executed, so it uses their state at commit time.
        /// </summary>
        private class UpdateTransmissionLineCalculationImpedanceError : TransmissionAction
        {
            private readonly IImpedanceProfile impedanceProfile;
            private readonly ITransmissionLine transmissionLine;

            public UpdateTransmissionLineCalculationImpedanceError(
                                                                   IStackupDataTransactionContext context,
                                                                   IImpedanceProfile impedanceProfile,
                                                                   ITransmissionLine transmissionLine)
                : base(context)
            {
                this.impedanceProfile = impedanceProfile;
                this.transmissionLine = transmissionLine;
            }

            public override void Execute()
            {
                // A null profile or line, or a disabled line, makes the action do nothing.
                if (impedanceProfile == null || transmissionLine == null)
                {
                    return;
                }

                if (!transmissionLine.IsEnabled)
                {
                    return;
                }

                var error = TransmissionLineCalculatorUtils.GetImpedanceError(transmissionLine, impedanceProfile);
                Context.StackupDataModel.UpdateTransmissionLineImpedanceError(transmissionLine.Id, error);
                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(transmissionLine.Id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineImpedanceError(symmetric.Id, error);
                }
            }
        }

        /// <summary>
        /// The partner gets a clone so the two lines do not share one parameters object.
        /// </summary>
        private class UpdateTransmissionLineElectricParameters : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly TLElectricParameters parameters;

            public UpdateTransmissionLineElectricParameters(
                                                            IStackupDataTransactionContext context,
                                                            TransmissionLineId id,
                                                            TLElectricParameters parameters) : base(context)
            {
                this.id = id;
                this.parameters = parameters;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineElectricParameters(id, parameters);

                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineElectricParameters(symmetric.Id, parameters.Clone());
                }
            }
        }

        /// <summary>
        /// Writes the solved width, which may be null, to the line and its partner.
        /// </summary>
        private class UpdateTransmissionLineTraceWidth : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly LengthValue? traceWidth;

            public UpdateTransmissionLineTraceWidth(
                                                    IStackupDataTransactionContext context,
                                                    TransmissionLineId id,
                                                    LengthValue? traceWidth) : base(context)
            {
                this.id = id;
                this.traceWidth = traceWidth;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineTraceWidth(id, traceWidth);

                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineTraceWidth(symmetric.Id, traceWidth);
                }
            }
        }

        /// <summary>
        /// Writes the solved trace-to-trace clearance to the line and its partner. It is recorded
        /// only for differential lines.
        /// </summary>
        private class UpdateTransmissionLineTraceGap : TransmissionAction
        {
            private readonly TransmissionLineId id;
            private readonly LengthValue? traceGap;

            public UpdateTransmissionLineTraceGap(
                                                  IStackupDataTransactionContext context,
                                                  TransmissionLineId id,
                                                  LengthValue? traceGap) : base(context)
            {
                this.id = id;
                this.traceGap = traceGap;
            }

            public override void Execute()
            {
                Context.StackupDataModel.UpdateTransmissionLineTraceGap(id, traceGap);

                var symmetric = Context.Stackup.GetSymmetricTransmissionLine(id);
                if (symmetric != null)
                {
                    Context.StackupDataModel.UpdateTransmissionLineTraceGap(symmetric.Id, traceGap);
                }
            }
        }
    }
}
