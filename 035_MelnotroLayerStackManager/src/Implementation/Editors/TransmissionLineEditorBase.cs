/*
 * Edits transmission lines and, after each data change, brings every transmission line's derived
 * state back into line with the stack-up. An update goes through the same validate, throw,
 * operate, complete sequence used by the other editors. After each change, lines that are
 * disabled, or are not the actual line for their id, have their configuration, electric parameters
 * and calculation error cleared. Every other line is passed to a corrector that is created lazily,
 * but only in auto-correct editing mode. How the corrector is told which reference layers to keep
 * depends on the editor settings and on which properties the transaction tracker marks as
 * modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Mapping;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Implementation.Correctors;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Document;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Services.Calculations;
using Melnotro.LayerStackManager.Services.Contract;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public class TransmissionLineEditorBase : StackupEntityEditorBase, ITransmissionLineEditorInternal
    {
        /// <summary>
        /// Lazy, so the corrector is built on first use through the virtual factory rather than
        /// during construction.
        /// </summary>
        private readonly Lazy<ITransmissionLineCorrector> transmissionLineCorrector;
        private readonly IMapper dataMapper;

        public TransmissionLineEditorBase(IStackupDocumentInternal document) : base(document)
        {
            this.transmissionLineCorrector = new Lazy<ITransmissionLineCorrector>(CreateTransmissionLineCorrector);
            // The mapper is resolved once from the document's container, using the document data
            // mapping configuration, and is reused by GetTransmissionLineData.
            IMapperProvider mapperProvider = document.GetDocumentContainer().Resolve<IMapperProvider>();
            this.dataMapper = mapperProvider.GetMapper(Config.DocumentDataMapping);
        }

        /// <summary>
        /// Transmission line edits default to auto-correct mode, which is the only mode in which
        /// PostProcessTransmissionLineChanges does any work.
        /// </summary>
        protected override EditingMode DefaultEditingMode => EditingMode.AutoCorrect;

        public ITransmissionLineCorrector TransmissionLineCorrector => this.transmissionLineCorrector.Value;

        protected virtual ITransmissionLineCorrector CreateTransmissionLineCorrector() => new DefaultTransmissionLineCorrector(this.Document);

        public bool CanUseForSignal(TransmissionLineId transmissionLineId) => this.DocumentServices.TransmissionLineCalculator.CanUseForSignal(transmissionLineId);

        public bool CanUseForSignalPlating(TransmissionLineId transmissionLineId) => this.DocumentServices.TransmissionLineCalculator.CanUseForSignalPlating(transmissionLineId);

        public bool CanUpdateTransmissionLine(ITransmissionLineData transmissionLineData) => this.ValidateUpdateTransmissionLineOperation(this.Document.Stackup, transmissionLineData) == null;

        public virtual void UpdateTransmissionLine(ITransmissionLineData transmissionLineData)
        {
            using (IEditorScope editorScope = this.BeginEditorScope())
            {
                string s = this.ValidateUpdateTransmissionLineOperation(editorScope.Stackup, transmissionLineData);
                if (s != null)
                {
                    throw new Exception(s);
                }

                this.UpdateTransmissionLineOperation(editorScope.StackupDataModel, transmissionLineData);
                editorScope.Complete();
            }
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, and otherwise returns a new,
        /// separate data object filled from the line.
        /// </summary>
        public TransmissionLineData GetTransmissionLineData(TransmissionLineId transmissionLineId)
        {
            ITransmissionLine transmissionLine = this.Document.Stackup.TransmissionLines.GetByKey(transmissionLineId);
            if (transmissionLine == null)
            {
                return null;
            }

            var data = new TransmissionLineData();
            
            dataMapper.Map(transmissionLine, data);
            // Id is set after mapping, so the returned data always carries the line's own id.
            data.Id = transmissionLine.Id;
            return data;
        }

        protected virtual string ValidateUpdateTransmissionLineOperation(IStackup stackup, ITransmissionLineData transmissionLineData)
        {
            if (!stackup.TransmissionLines.ContainsKey(transmissionLineData.Id))
            {
                return $"Transmission line not found: {transmissionLineData.Id}";
            }

            return null;
        }

        protected virtual void UpdateTransmissionLineOperation(StackupDataModel stackupDataModel, ITransmissionLineData transmissionLineData)
        {
            stackupDataModel.UpdateTransmissionLine(transmissionLineData.Id, transmissionLineData);
        }

        /// <summary>
        /// The base post-processing runs first, then every transmission line in the stack-up is
        /// visited, not just the lines this transaction edited.
        /// </summary>
        protected override void PostProcessDataChangesImpl(IStackupDataTransactionContext transactionContext)
        {
            base.PostProcessDataChangesImpl(transactionContext);
            foreach (ITransmissionLine transmissionLine in transactionContext.Stackup.TransmissionLines)
            {
                // A disabled line, or a line that is not the actual line for its id, is reset to
                // empty results: a null configuration, default electric parameters and no error.
                // This keeps stale results from remaining on lines that are not calculated.
                if (!transmissionLine.IsEnabled || transactionContext.Stackup.GetActualTransmissionLine(transmissionLine.Id) != transmissionLine)
                {
                    transactionContext.StackupDataModel.UpdateTransmissionLineConfiguration(transmissionLine.Id, null);
                    transactionContext.StackupDataModel.UpdateTransmissionLineElectricParameters(transmissionLine.Id, new TLElectricParameters());
                    transactionContext.StackupDataModel.UpdateTransmissionLineCalculationError(transmissionLine.Id, null);
                }
                else
                {
                    PostProcessTransmissionLineChanges(transactionContext, transmissionLine);
                }
            }
        }

        /// <summary>
        /// Picks a corrector preference and a rebuild flag, then corrects the line. The
        /// reset-coplanar-layers setting comes first and always resets the reference layers and
        /// requests a rebuild. Otherwise, if modified properties are known and correction is not
        /// forced, an edited top reference is kept in preference to an edited bottom one. In the
        /// remaining case, the preference becomes a reset with rebuild only if a reference layer's
        /// order changed.
        /// </summary>
        private void PostProcessTransmissionLineChanges(IStackupDataTransactionContext transactionContext, ITransmissionLine transmissionLine)
        {
            if (this.EditingMode == EditingMode.AutoCorrect && this.TransmissionLineCorrector != null)
            {
                var preference = TransmissionLineCorrectorPreference.NoPreference;
                IObjectState editState = transactionContext.TransactionStateTracker.GetState(transmissionLine);
                // editState can be null when the tracker has no state for this line, and in that
                // case propertyNames is null and the final branch runs.
                IEnumerable<string> propertyNames = editState?.GetModifiedProperties();
                bool forceCorrection = transactionContext.EditorSettings.TransmissionLineEditorSettings.ForceCorrection;

                bool isRebuilNeeded = false;
                
                if (transactionContext.EditorSettings.TransmissionLineEditorSettings.ResetCoplanarReferenceLayers)
                {
                    preference = TransmissionLineCorrectorPreference.ResetLayerRef;
                    isRebuilNeeded = true;
                }
                else if (propertyNames != null && !forceCorrection)
                {
                    // Top is checked first, so when both reference ids were edited, KeepTopRef
                    // wins.
                    if (propertyNames.Contains(nameof(ITransmissionLineData.TopRefLayerId)))
                    {
                        preference = TransmissionLineCorrectorPreference.KeepTopRef;
                    }
                    else if (propertyNames.Contains(nameof(ITransmissionLineData.BottomRefLayerId)))
                    {
                        preference = TransmissionLineCorrectorPreference.KeepBottomRef;
                    }
                }
                else
                {
                    // Reference layers are looked up only among the layers of the line's own
                    // stack, and a reference id that is not found leaves that layer null.
                    ILayer[] signalLayers = transactionContext.Stackup.GetLayersOfStack(transmissionLine.Id.StackId)?.ToArray();
                    ILayer topRefLayer = signalLayers?.FirstOrDefault(l => l.Id == transmissionLine.TopRefLayerId);
                    ILayer bottomRefLayer = signalLayers?.FirstOrDefault(l => l.Id == transmissionLine.BottomRefLayerId);

                    bool topRefLayerWasMoved = IsLayerOrderWasModified(transactionContext, topRefLayer);
                    bool bottomRefLayerWasMoved = IsLayerOrderWasModified(transactionContext, bottomRefLayer) || IsLayerBottomPositionChanged(transactionContext, bottomRefLayer);
                    
                    if (topRefLayerWasMoved || bottomRefLayerWasMoved)
                    {
                        preference = TransmissionLineCorrectorPreference.ResetLayerRef;
                        isRebuilNeeded = true;
                    }
                }
                
                this.TransmissionLineCorrector.CorrectTransmissionLine(transactionContext.StackupDataModel, transmissionLine, preference, isRebuilNeeded);
            }
        }

        private bool IsLayerBottomPositionChanged(IStackupDataTransactionContext transactionContext, ILayer bottomRefLayer)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when the layer's LayerNumber is among its modified properties and has
        /// a non-null original value. For example, a layer moved from number 3 to number 5 in this
        /// transaction counts as moved, while a null layer, an untracked layer, or a LayerNumber
        /// with no recorded original value does not.
        /// </summary>
        private bool IsLayerOrderWasModified(IStackupDataTransactionContext transactionContext, ILayer layer)
        {
            if (layer == null)
            {
                return false;
            }

            IObjectState editState = transactionContext.TransactionStateTracker.GetState(layer);
            if (editState == null)
            {
                return false;
            }
            
            var propertyNames = editState.GetModifiedProperties()?.ToArray();
            return propertyNames != null && propertyNames.Contains(nameof(ILayer.LayerNumber))
                && editState.GetOriginalProperty(nameof(ILayer.LayerNumber)) != null;
        }
    }
}
