/*
 * Keeps each transmission line's configuration and impedance results in a stackup document in step
 * with edits made in a data transaction. PostProcessDataChanges offers every line to a filter that
 * skips lines that are not the actual one, disabled, or not ready. Each remaining line gets its
 * TLConfig and type name rebuilt through TransmissionLineConfigBuilder. Depending on calc mode,
 * detected changes and the transaction's scope context, the impedance calculator then runs forward
 * or in reverse. Parameters, solved width or gap, and error texts are written back through the
 * transaction's StackupDataModel. For some profile types a simple calculator is tried first, with
 * the advanced one as fallback when it throws.
 */
namespace Melnotro.LayerStackManager.Implementation.Editors
{
    using System;
    using System.Linq;
    using Melnotro.Data.Dimensional;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.LayerStackManager.LayerSchema;
    using Melnotro.LayerStackManager.Services;
    using Melnotro.LayerStackManager.Implementation.DataSource;
    using Melnotro.Infrastructure.Data;

    /// <summary>
    /// Holds only the document given at construction. Stackup data is changed through a transaction
    /// context's StackupDataModel rather than by setting line properties directly.
    /// </summary>
    public class TransmissionLineCalculator : ITransmissionLineCalculator
    {
        protected IStackupDocumentInternal Document { get; }

        public TransmissionLineCalculator(IStackupDocumentInternal document)
        {
            this.Document = document;
        }

        /// <summary>
        /// Builds a fresh configuration from the document. Returns null when the builder yields
        /// none, so callers can tell an unbuildable line from one that has a type name.
        /// </summary>
        public static string TryGetTypeName(IStackupDocumentInternal document, TransmissionLineId transmissionLineId)
        {
            var depthCalc = new TransmissionLineConfigBuilder();
            var tlconfig = depthCalc.BuildConfiguration(document, transmissionLineId);
            if (tlconfig == null)
                return null;

            return GetTLTypeName(tlconfig);
        }

        public static string GetTLTypeName(TLConfig tlconfig)
        {
            return TransmissionLineConfigBuilder.GetTLTypeName(tlconfig);
        }

        /// <summary>
        /// Finds the layer from the line's layer and stack ids. Returns true only when that layer
        /// exists, is enabled and is an impedance trace.
        /// </summary>
        public bool CanUseForSignal(TransmissionLineId transmissionLineId)
        {
            var layer = Document.Stackup.GetLayer(new LayerId(transmissionLineId.LayerId, transmissionLineId.StackId));

            return layer != null && layer.IsEnabled && layer.IsImpedanceTrace();
        }

        /// <summary>
        /// Same lookup as CanUseForSignal, but it tests for an impedance plating layer instead of a
        /// trace layer.
        /// </summary>
        public bool CanUseForSignalPlating(TransmissionLineId transmissionLineId)
        {
            var layer = Document.Stackup.GetLayer(new LayerId(transmissionLineId.LayerId, transmissionLineId.StackId));

            return layer != null && layer.IsEnabled && layer.IsImpedancePlating();
        }

        /// <summary>
        /// Returns without opening a scope when the document has no actual line for the id. Inside
        /// the scope the line is read again from the scope's own stackup, so the calculation and
        /// its updates act on the transaction's data.
        /// </summary>
        public void Recalculate(TransmissionLineId transmissionLineId)
        {
            var transmissionLine = Document.Stackup.GetActualTransmissionLine(transmissionLineId);
            if (transmissionLine == null)
                return;
            using (var transactionScope = this.Document.BeginEditorScope(null))
            {
                var transmissionLine2 = transactionScope.Stackup.TransmissionLines.GetByKey(transmissionLine.Id);
                RecalculateTransmissionLine(transactionScope, transmissionLine2);
            }
        }

        /// <summary>
        /// Does nothing for read-only documents or while new document data is loading. Otherwise
        /// every line in the transaction's stackup is offered, and the per-line checks decide which
        /// ones are recalculated.
        /// </summary>
        public virtual void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            if (transactionContext.Document.IsReadOnly || transactionContext.Document.IsLoadingNewDocumentData)
                return;

            foreach (var transmissionLine in transactionContext.Stackup.TransmissionLines)
            {
                PostProcessTransmissionLineChanges(transactionContext, transmissionLine);
            }
        }

        protected bool IsTransmissionLineReadyToCalculate(ITransmissionLine transmissionLine)
        {
            if (!CanUseForSignal(transmissionLine.Id))
                return false;

            // A coplanar line also needs a positive plane clearance; a missing or zero clearance
            // keeps it from being calculated.
            if (transmissionLine.IsCoplanar &&
                (!transmissionLine.ClearanceToPlane.HasValue || transmissionLine.ClearanceToPlane.Value.Value <= 0))
                return false;

            return true;
        }

        protected void PostProcessTransmissionLineChanges(IStackupDataTransactionContext transactionContext,
            ITransmissionLine transmissionLine, bool updateOnly = false)
        {
            // The reference comparison lets through only the instance the stackup reports as
            // actual for this id, so other entries sharing the id are skipped.
            if (transactionContext.Stackup.GetActualTransmissionLine(transmissionLine.Id) != transmissionLine ||
                !transmissionLine.IsEnabled ||
                !IsTransmissionLineReadyToCalculate(transmissionLine))
                return;

            RecalculateTransmissionLine(transactionContext, transmissionLine, updateOnly);
        }

        /// <summary>
        /// Stores the rebuilt config and type name first, then decides whether to run the
        /// calculator. Calculation errors are caught here and stored on the line instead of being
        /// thrown.
        /// </summary>
        protected virtual void RecalculateTransmissionLine(IStackupDataTransactionContext transactionContext,
            ITransmissionLine transmissionLine, bool updateOnly = false)
        {
            var impedanceProfile = transactionContext.Stackup.ImpedanceProfiles.GetByKey(transmissionLine.Id.ProfileId);

            // Read before the try block because the impedance-error refresh after it also depends
            // on whether the profile's Impedance changed in this transaction.
            var impedanceModified = transactionContext.TransactionStateTracker.GetState(impedanceProfile)?.GetModifiedProperties()?.Contains("Impedance") == true;
            var tlCalcTypeError = false;

            try
            {
                var stack = transactionContext.Stackup.Stacks.GetByKey(transmissionLine.Id.StackId);
                var tlModified = transactionContext.TransactionStateTracker.GetState(transmissionLine)?.GetModifiedProperties()?.Contains("CalcMode") == true;

                var tlConfigNew = BuildTLConfiguration(transmissionLine.Id);
                if (tlConfigNew == null)
                    throw new Exception("Invalid transmission line configuration");

                // Config and type name are stored before any early return, so even update-only or
                // loading passes leave the line's configuration matching the current geometry.
                transactionContext.StackupDataModel.UpdateTransmissionLineConfiguration(transmissionLine.Id, tlConfigNew);
                transactionContext.StackupDataModel.UpdateTransmissionLineTlTypeName(transmissionLine.Id, GetTLTypeName(tlConfigNew));

                if (updateOnly || Document.IsLoadingNewDocumentData)
                    return;

                // Recalculation is wanted only when calc mode is not None and one of these holds:
                // the relevant result is missing (Zdif for differential lines, Z otherwise),
                // profile Impedance or the line's CalcMode changed, the roughness model type
                // differs between the transaction's stackup and the document's stackup, or
                // roughness properties were modified.
                var recalculateTl = transmissionLine.CalcMode != TLCalculationMode.None && (
                        ((transmissionLine.IsDifferential && transmissionLine.ElectricParameters.Zdif == null) ||
                         (!transmissionLine.IsDifferential && transmissionLine.ElectricParameters.Z == null)) ||
                        impedanceModified || tlModified ||
                        transactionContext.Stackup.RoughnessModelType != this.Document.Stackup.RoughnessModelType ||
                        GetIsRoughnessModified(transactionContext));

                // Continues when the scope context equals ForwardCalculation, when recalculateTl
                // is set, or when the new config differs from the line's TLConfig with a calc mode
                // other than None. Returning here also skips the impedance-error refresh below.
                if (!(object.Equals(transactionContext.TransactionScopeContext, TransmissionCalculationType.ForwardCalculation))
                    && !(recalculateTl && transmissionLine.CalcMode != TLCalculationMode.None)
                    && !(!object.Equals(tlConfigNew, transmissionLine.TLConfig) && transmissionLine.CalcMode != TLCalculationMode.None))
                    return;

                // On success the flag is set and the stored calculation error is cleared, so the
                // impedance error is recomputed after the try block.
                RecalculateTransmissionLine(transactionContext, transmissionLine, impedanceProfile);
                tlCalcTypeError = true;

                transactionContext.StackupDataModel.UpdateTransmissionLineCalculationError(transmissionLine.Id, null);
            }
            catch (ImpedanceCalculationException ex)
            {
                // On calculator failure, the electric parameters are replaced with an empty set
                // unless calc mode is None. The message is prefixed so its source is visible.
                if (transmissionLine.CalcMode != TLCalculationMode.None)
                    transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, new TLElectricParameters());
                transactionContext.StackupDataModel.UpdateTransmissionLineCalculationError(transmissionLine.Id, "Impedance calculator error: " + ex.Message);
            }
            catch (Exception ex)
            {
                // Other failures are handled the same way but store the raw message. These include
                // a null configuration, a missing calculator, or an advanced-calculator failure
                // after fallback.
                if (transmissionLine.CalcMode != TLCalculationMode.None)
                    transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, new TLElectricParameters());
                transactionContext.StackupDataModel.UpdateTransmissionLineCalculationError(transmissionLine.Id, ex.Message);
            }

            // Also reached after either catch. It refreshes the impedance error when calc mode is
            // None, after a successful calculation, or when the profile impedance changed.
            if ((transmissionLine.CalcMode == TLCalculationMode.None) || tlCalcTypeError || impedanceModified)
            {
                var impedanceError = TransmissionLineCalculatorUtils.GetImpedanceError(transmissionLine, impedanceProfile);
                transactionContext.StackupDataModel.UpdateTransmissionLineImpedanceError(transmissionLine.Id, impedanceError);
            }
        }

        protected bool GetIsRoughnessModified(IStackupDataTransactionContext transactionContext)
        {
            // Uses the tracker state of the document's stackup. Without a state, or without any of
            // the three roughness properties, it reports false.
            var stackupModifiedProperties = transactionContext.TransactionStateTracker.GetState(this.Document.Stackup)?.GetModifiedProperties()?.ToArray();
            if (stackupModifiedProperties != null)
                if (stackupModifiedProperties.Contains("RoughnessModelType") ||
                    stackupModifiedProperties.Contains("RoughnessFactorModelRF") ||
                    stackupModifiedProperties.Contains("RoughnessFactorModelSR"))
                    return true;

            return false;
        }

        protected bool ShouldUseSimpleCalculator(ITransmissionLine transmissionLine, IImpedanceProfile impedanceProfile, TLConfig config)
        {
            // Only these two profile types can use the simple calculator. The config is
            // preprocessed the way calculation does, so support is judged on what the calculator
            // would actually receive.
            if (impedanceProfile.Type == ImpedanceProfileType.ZoZdifStandard ||
                impedanceProfile.Type == ImpedanceProfileType.SingleOnlyZo)
            {
                var tl = config.Clone();
                tl = GetPreprocessedConfig(tl);

                var calc = Document.ImpedanceCalculatorComponent?.GetCalculator();

                return calc.IsConfigSupported(tl);
            }

            return false;
        }

        private void RecalculateTransmissionLine(
            IStackupDataTransactionContext transactionContext,
            ITransmissionLine transmissionLine,
            IImpedanceProfile impedanceProfile)
        {
            // Uses the line's stored TLConfig, which the caller has just updated through the data
            // model.
            bool useSimpleCalc = this.ShouldUseSimpleCalculator(transmissionLine, impedanceProfile, transmissionLine.TLConfig);

            var calc = useSimpleCalc
                ? this.Document.ImpedanceCalculatorComponent?.GetCalculator()
                : this.Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();

            try
            {
                RecalculateTransmissionLine(calc, transactionContext, transmissionLine, impedanceProfile);
            }
            catch (Exception)
            {
                // Only a simple-calculator failure is retried, once, with the advanced calculator.
                // Exceptions from that retry, or from the advanced calculator used directly,
                // propagate to the caller's catch blocks.
                if (useSimpleCalc)
                {
                    IImpedanceCalculator advCalc = this.Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();
                    RecalculateTransmissionLine(advCalc, transactionContext, transmissionLine, impedanceProfile);
                }
                else
                {
                    throw;
                }
            }
        }

        private void RecalculateTransmissionLine(
            IImpedanceCalculator impedanceCalculator,
            IStackupDataTransactionContext transactionContext,
            ITransmissionLine transmissionLine,
            IImpedanceProfile impedanceProfile)
        {
            if (impedanceCalculator == null)
                throw new Exception("Impedance calculator is not available");

            // Works on a clone or a new instance, so the line's own parameters object is not
            // changed; results reach the line only through the data model update.
            var electricParameters = transmissionLine.ElectricParameters?.Clone() ?? new TLElectricParameters();

            var tlconfig = this.GetPreprocessedConfig(transmissionLine.TLConfig);

            // Calc modes other than these three cases, such as None, leave the line untouched.
            switch (transmissionLine.CalcMode)
            {
                case TLCalculationMode.Forward:
                    {
                        impedanceCalculator.CalculateForward(tlconfig, electricParameters);
                        transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, electricParameters);
                    }
                    break;
                case TLCalculationMode.Reverse_TraceWidth:
                    {
                        // The target comes from the profile. For a differential target of 100
                        // ohms, Zo is set to 50.
                        if (transmissionLine.IsDifferential)
                            electricParameters.Zo = impedanceProfile.Impedance * 0.5; // HACK: The impedance calculator desn't support Zdif + width calc
                        else
                            electricParameters.Z = impedanceProfile.Impedance;

                        // The width is zeroed on a copy so the reverse solver treats it as the
                        // unknown. The copy then carries the solved width to UpdateReverseResults.
                        var tlConfigCopy = tlconfig.Clone();
                        foreach (var tltrace in tlConfigCopy.SignalTraces)
                            tltrace.BaseWidth = LengthValue.Zero;

                        impedanceCalculator.CalculateReverse(tlConfigCopy, electricParameters);
                        transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, electricParameters);

                        this.UpdateReverseResults(transactionContext, transmissionLine, tlConfigCopy);
                    }
                    break;
                case TLCalculationMode.Reverse_TraceToTraceGap:
                    {
                        if (transmissionLine.IsDifferential)
                            electricParameters.Zo = impedanceProfile.Impedance * 0.5; // HACK: The impedance calculator desn't support Zdif + width calc
                        else
                            electricParameters.Z = impedanceProfile.Impedance;

                        // Zeroing the right clearance of the first trace and the left clearance of
                        // the last marks the trace-to-trace gap as the unknown for the solver.
                        var tlConfigCopy = tlconfig.Clone();
                        tlConfigCopy.SignalTraces.First().ClearanceRight = LengthValue.Zero;
                        tlConfigCopy.SignalTraces.Last().ClearanceLeft = LengthValue.Zero; // Trace may be the last one as well

                        impedanceCalculator.CalculateReverse(tlConfigCopy, electricParameters);
                        transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, electricParameters);

                        this.UpdateReverseResults(transactionContext, transmissionLine, tlConfigCopy);
                    }
                    break;
            }
        }

        private void UpdateReverseResults(
            IStackupDataTransactionContext transactionContext,
            ITransmissionLine transmissionLine,
            TLConfig tlconfigWithReversedResult)
        {
            // Writes the base width in both reverse modes. For differential lines it also writes
            // the gap, so each reverse mode rewrites both values from the solved config.
            transactionContext.StackupDataModel.UpdateTransmissionLineTraceWidth(transmissionLine.Id, tlconfigWithReversedResult.BaseTraceWidth);

            if (transmissionLine.IsDifferential)
                transactionContext.StackupDataModel.UpdateTransmissionLineTraceGap(transmissionLine.Id, tlconfigWithReversedResult.TraceToTraceClearance);
        }

        /// <summary>
        /// Creates a new builder for each call and reads from this.Document, not from a
        /// transaction's stackup.
        /// </summary>
        protected TLConfig BuildTLConfiguration(TransmissionLineId transmissionLineId)
        {
            var depthCalc = new TransmissionLineConfigBuilder();
            var config = depthCalc.BuildConfiguration(this.Document, transmissionLineId);
            return config;
        }

        protected TLConfig GetPreprocessedConfig(TLConfig tlconfig)
        {
            // Vertical configs are cloned unchanged; configs with any other orientation are passed
            // through MirrorV before calculation.
            if (tlconfig.TraceOrientation != TLConductor.Orientation.Vertical)
                return tlconfig.MirrorV();
            else
                return tlconfig.Clone();
        }
    }
}
