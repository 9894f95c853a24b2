/*
 * Validates and applies insert, move, update and delete edits to the via spans of a stackup
 * document, and reads single via spans out as data objects. Each mutating public method opens an
 * editor scope and runs the matching Validate method against the scope's stackup. It throws if
 * that method returns an error string; otherwise it runs the matching Operation method on the
 * scope's data model and completes the scope. The Can methods run the same validators against the
 * document's current stackup, so they answer in advance without changing anything. When the base
 * class post-processes data changes, every via span in every stack is passed to a corrector, with
 * a preference chosen from which of its properties changed.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.Correctors;
using Melnotro.LayerStackManager.Properties;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// Validators return null on success and a message on failure; validators, operations, default
    /// data and the corrector are virtual so derived editors can replace single steps.
    /// </summary>
    public abstract class ViaSpanEditorBase : LayerSpanEditorBase, IViaSpanEditorInternal
    {
        /// <summary>
        /// Lazy defers the virtual CreateViaSpanCorrector call until first use, so it never runs
        /// while the constructor chain is still executing.
        /// </summary>
        private readonly Lazy<IViaSpanCorrector> viaSpanCorrector;
        /// <summary>
        /// Copies stored via spans into ViaSpanData objects for GetViaSpanData.
        /// </summary>
        private readonly Infrastructure.Mapping.IMapper dataMapper;

        public ViaSpanEditorBase(IStackupDocumentInternal document)
            : base(document)
        {
            viaSpanCorrector = new Lazy<IViaSpanCorrector>(CreateViaSpanCorrector);
            // The mapper comes from the document's container, selected by the document data
            // mapping configuration.
            var mapperProvider = document.GetDocumentContainer().Resolve<Infrastructure.Mapping.IMapperProvider>();
            dataMapper = mapperProvider.GetMapper(Config.DocumentDataMapping);
        }

        /// <summary>
        /// This default is the mode in which PostProcessViaSpanChanges runs the corrector; other
        /// modes skip correction entirely.
        /// </summary>
        protected override EditingMode DefaultEditingMode
        {
            get { return EditingMode.PreserveLayerStackElectricalParameters; }
        }

        public IViaSpanCorrector ViaSpanCorrector
        {
            get { return viaSpanCorrector.Value; }
        }

        protected virtual IViaSpanCorrector CreateViaSpanCorrector()
        {
            return new DefaultViaSpanCorrector(Document);
        }

        #region IViaSpanEditor Members

        /// <summary>
        /// Returns null for an unknown id, unlike CanViaSpanBeSymmetric, which throws.
        /// </summary>
        public ViaSpanData GetViaSpanData(ViaSpanId viaSpanId)
        {
            var viaSpan = Document.Stackup.GetViaSpan(viaSpanId);
            if (viaSpan == null)
            {
                return null;
            }
            var viaSpanData = new ViaSpanData();
            dataMapper.Map(viaSpan, viaSpanData);
            // The Id is assigned explicitly after mapping so the result always carries the stored
            // span's Id.
            viaSpanData.Id = viaSpan.Id;
            return viaSpanData;
        }
        
        /// <summary>
        /// Checks the document's live stackup, so the answer may differ from what
        /// InsertDefaultViaSpan later sees inside its scope.
        /// </summary>
        public bool CanInsertDefaultViaSpan(ViaSpanType? type, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            return ValidateInsertDefaultViaSpanOperation(Document.Stackup, stackId, type, refViaSpanId, insertBefore) == null;
        }
        
        public IViaSpan InsertDefaultViaSpan(ViaSpanType? type, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            // Complete is reached only when validation and the operation both succeed; an
            // exception leaves the scope disposed without it.
            using (var scope = BeginEditorScope())
            {
                var validationError = ValidateInsertDefaultViaSpanOperation(scope.Stackup, stackId, type, refViaSpanId, insertBefore);
                if (validationError != null)
                {
                    throw new Exception(validationError);
                }

                // Validation and insertion both use this scope, so they see the same stackup
                // state.
                var viaSpan = InsertDefaultViaSpanOperation(scope.StackupDataModel, stackId, type, refViaSpanId, insertBefore);
                scope.Complete();
                return viaSpan;
            }
        }

        public bool CanInsertViaSpan(IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            return ValidateInsertViaSpanOperation(Document.Stackup, viaSpanData, stackId, refViaSpanId, insertBefore) == null;
        }

        /// <summary>
        /// Unlike the default insert, the caller supplies the data, including its Id, which becomes
        /// the new span's key.
        /// </summary>
        public IViaSpan InsertViaSpan(IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            using (var scope = BeginEditorScope())
            {
                var validationError = ValidateInsertViaSpanOperation(scope.Stackup, viaSpanData, stackId, refViaSpanId, insertBefore);
                if (validationError != null)
                {
                    throw new Exception(validationError);
                }

                var viaSpan = InsertViaSpanOperation(scope.StackupDataModel, viaSpanData, stackId, refViaSpanId, insertBefore);
                scope.Complete();
                return viaSpan;
            }
        }

        /// <summary>
        /// The reference id is not optional here, so a move always needs an existing span in the
        /// same stack to anchor to.
        /// </summary>
        public bool CanMoveViaSpan(ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore)
        {
            return ValidateMoveViaSpanOperation(Document.Stackup, viaSpanId, refViaSpanId, insertBefore) == null;
        }
        
        public void MoveViaSpan(ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore)
        {
            using (var scope = BeginEditorScope())
            {
                var validationError = ValidateMoveViaSpanOperation(scope.Stackup, viaSpanId, refViaSpanId, insertBefore);
                if (validationError != null)
                {
                    throw new Exception(validationError);
                }

                MoveViaSpanOperation(scope.StackupDataModel, viaSpanId, refViaSpanId, insertBefore);
                scope.Complete();
            }
        }

        public bool CanUpdateViaSpan(IViaSpanData viaSpanData, Guid stackId)
        {
            return ValidateUpdateViaSpanOperation(Document.Stackup, viaSpanData, stackId) == null;
        }
        
        /// <summary>
        /// The only mutating method that is virtual and forwards a caller-supplied context to the
        /// editor scope.
        /// </summary>
        public virtual void UpdateViaSpan(IViaSpanData viaSpanData, Guid stackId, object context)
        {
            using (var scope = BeginEditorScope(context))
            {
                var validationError = ValidateUpdateViaSpanOperation(scope.Stackup, viaSpanData, stackId);
                if (validationError != null)
                {
                    throw new Exception(validationError);
                }

                UpdateViaSpanOperation(scope.StackupDataModel, viaSpanData, stackId);
                scope.Complete();
            }
        }
        
        public bool CanDeleteViaSpan(ViaSpanId viaSpanId)
        {
            return ValidateDeleteViaSpanOperation(Document.Stackup, viaSpanId) == null;
        }
        
        /// <summary>
        /// Deleting is refused for the default via, as defined by IsDefaultVia.
        /// </summary>
        public void DeleteViaSpan(ViaSpanId viaSpanId)
        {
            using (var scope = BeginEditorScope())
            {
                var validationError = ValidateDeleteViaSpanOperation(scope.Stackup, viaSpanId);
                if (validationError != null)
                {
                    throw new Exception(validationError);
                }

                DeleteViaSpanOperation(scope.StackupDataModel, viaSpanId);
                scope.Complete();
            }
        }

        /// <summary>
        /// The reason is null exactly when the method returns true; otherwise it holds the first
        /// failing rule in the order thru-hole, non-symmetric stack, crossing the line of symmetry.
        /// </summary>
        public bool CanViaSpanBeSymmetric(ViaSpanId viaSpanId, out string reason)
        {
            var viaSpan = Document.Stackup.GetViaSpan(viaSpanId);
            if (viaSpan == null)
            {
                throw new ArgumentException(string.Format("Via type not found: {0}", viaSpanId), "viaSpanId");
            }
            var layerStackInfo = Document.Stackup.GetLayerStackInfo(viaSpanId.StackId);

            // Computed before the type checks, so it is evaluated even for thru-hole spans.
            var isLayerSpanCrossingLineOfSymmetry = layerStackInfo.IsLayerSpanCrossingLineOfSymmetry(viaSpan);

            // A thru-hole span reports the thru-hole reason even when the stack is also
            // non-symmetric.
            if (viaSpan.Type == ViaSpanType.ThruHole)
            {
                reason = Melnotro.LayerStackManager.Properties.Resources.ToolTip_ThruHoleViaCanNotBeMirrored;
            }
            else if (!layerStackInfo.IsSymmetric)
            {
                reason = Melnotro.LayerStackManager.Properties.Resources.ToolTip_ViaCanNotBeMirroredOnNonSymmetricStack;
            }
            else if (isLayerSpanCrossingLineOfSymmetry)
            {
                reason = Melnotro.LayerStackManager.Properties.Resources.ToolTip_ViaCanNotBeMirroredIfCrossesLineOfSymmetry;
            }
            else
            {
                reason = null;
            }

            // For example, a non-thru-hole span on a symmetric stack that stays on one side of the
            // line returns true with a null reason.
            return (layerStackInfo.IsSymmetric && !isLayerSpanCrossingLineOfSymmetry && viaSpan.Type != ViaSpanType.ThruHole);
        }


        #endregion

        /// <summary>
        /// Checks in order: the stack exists, the reference span exists if one is given, the stack
        /// allows any via type, and the requested type is among those allowed.
        /// </summary>
        protected virtual string ValidateInsertDefaultViaSpanOperation(IStackup stackup, Guid stackId, ViaSpanType? type, Guid? refViaSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return String.Format("Stack not found: {0}", stackId);
            }
            // A null reference id skips this check, leaving placement to the data model's
            // InsertViaSpan.
            if (refViaSpanId != null && !stack.ViaSpans.ContainsKey(refViaSpanId.Value))
            {
                return String.Format("Reference via type not found: {0}", refViaSpanId.Value);
            }

            // Allowed types are looked up per stack, so the same request can pass for one stack
            // and fail for another.
            var availableViaTypes = StackupInfoService.GetAvailableViaSpanTypesForStack(stackId);

            if (!availableViaTypes.Any())
            {
                return "Vias are not allowed for specified stack";
            }

            // A null type is checked as thru-hole, the type CreateDefaultViaSpanData then picks.
            var effectiveType = type ?? ViaSpanType.ThruHole;
            // The allowed-type check uses effectiveType rather than the nullable argument, so a
            // null request is validated as the thru-hole span it will become.
            if (!availableViaTypes.Contains(effectiveType))
            {
                return String.Format("Via of type {0} is not allowed for specified stack", effectiveType);
            }

            return null;
        }

        protected virtual IViaSpan InsertDefaultViaSpanOperation(StackupDataModel stackupDataModel, Guid stackId, ViaSpanType? type, Guid? refViaSpanId, bool insertBefore)
        {
            var stackup = stackupDataModel.Stackup;

            var stack = stackup.Stacks.GetByKey(stackId);

            // The default data carries a fresh Guid, which becomes the new span's key.
            var viaSpanData = CreateDefaultViaSpanData(stackup, stackId, type);

            return stackupDataModel.InsertViaSpan(stackId, viaSpanData.Id, viaSpanData, refViaSpanId, insertBefore);
        }

        /// <summary>
        /// Same checks as the default insert, plus a non-empty Id; the type checked is the one in
        /// the supplied data.
        /// </summary>
        protected virtual string ValidateInsertViaSpanOperation(IStackup stackup, IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return String.Format("Stack not found: {0}", stackId);
            }

            if (refViaSpanId != null && !stack.ViaSpans.ContainsKey(refViaSpanId.Value))
            {
                return String.Format("Reference via type span not found: {0}", refViaSpanId.Value);
            }

            var availableViaTypes = StackupInfoService.GetAvailableViaSpanTypesForStack(stackId);

            if (!availableViaTypes.Any())
            {
                return "Vias are not allowed for specified stack";
            }

            // Guid.Empty is rejected because the Id is used as the span's key in the stack.
            if (viaSpanData.Id.Equals(Guid.Empty))
            {
                return "Via type id can not be empty";
            }

            if (!availableViaTypes.Contains(viaSpanData.Type))
            {
                return String.Format("Via of type {0} is not allowed for specified stack", viaSpanData.Type);
            }

            return null;
        }

        protected virtual IViaSpan InsertViaSpanOperation(StackupDataModel stackupDataModel, IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore)
        {
            return stackupDataModel.InsertViaSpan(stackId, viaSpanData.Id, viaSpanData, refViaSpanId, insertBefore);
        }

        /// <summary>
        /// Both the moved span and the reference must belong to the stack named in viaSpanId; the
        /// reference is looked up only in that stack.
        /// </summary>
        protected virtual string ValidateMoveViaSpanOperation(IStackup stackup, ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(viaSpanId.StackId);
            if (stack == null)
            {
                return String.Format("Stack not found: {0}", viaSpanId.StackId);
            }

            if (!stack.ViaSpans.ContainsKey(viaSpanId.Id))
            {
                return String.Format("Via type not found: {0}", viaSpanId.Id);
            }

            if (!stack.ViaSpans.ContainsKey(refViaSpanId))
            {
                return String.Format("Reference via type not found: {0}", refViaSpanId);
            }

            return null;
        }

        /// <summary>
        /// Only the stack and position change; the span's own properties are left to
        /// post-processing.
        /// </summary>
        protected virtual void MoveViaSpanOperation(StackupDataModel stackupDataModel, ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore)
        {
            stackupDataModel.MoveViaSpan(viaSpanId.StackId, viaSpanId.Id, refViaSpanId, insertBefore);
        }

        /// <summary>
        /// Checks the stack, that the span already exists, the allowed types, and finally that the
        /// target is not the default via.
        /// </summary>
        protected virtual string ValidateUpdateViaSpanOperation(IStackup stackup, IViaSpanData viaSpanData, Guid stackId)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return String.Format("Stack not found: {0}", stackId);
            }

            if (!stack.ViaSpans.ContainsKey(viaSpanData.Id))
            {
                return String.Format("Via type not found: {0}", viaSpanData.Id);
            }

            var availableViaTypes = StackupInfoService.GetAvailableViaSpanTypesForStack(stackId);

            if (!availableViaTypes.Any())
            {
                return "Vias are not allowed for specified stack";
            }

            if (!availableViaTypes.Contains(viaSpanData.Type))
            {
                return String.Format("Via of type {0} is not allowed for specified stack", viaSpanData.Type);
            }

            // IsDefaultVia reads the stored span's type, not the type in viaSpanData, so changing
            // the default via to another type is still refused.
            if (IsDefaultVia(stackup, stack, viaSpanData.Id))
            {
                return "Default via is not allowed for specified task";
            }

            return null;
        }

        protected virtual void UpdateViaSpanOperation(StackupDataModel stackupDataModel, IViaSpanData viaSpanData, Guid stackId)
        {
            // The key is rebuilt from the data's Id and the given stack id, so the data must carry
            // the existing span's Id.
            stackupDataModel.UpdateViaSpan(new ViaSpanId(viaSpanData.Id, stackId), viaSpanData);
        }

        /// <summary>
        /// The default via is the first via span of the first stack, and only if it is thru-hole.
        /// For example, index 0 in stack 0 with type ThruHole gives true, the same position with
        /// another type gives false, and a thru-hole span at index 1 gives false.
        /// </summary>
        private bool IsDefaultVia(IStackup stackup, ILayerStack stack, Guid viaId)
        {
            var stackIndex = stackup.Stacks.IndexByKey(stack.Id);
            var viaIndex = stack.ViaSpans.IndexByKey(viaId);

            if ((stackIndex == 0) && (viaIndex == 0))
            {
                // Callers have already checked the span exists, but the lookup is guarded so a
                // missing span reports false.
                var viaSpan = stack.ViaSpans.GetByKey(viaId);
                if (viaSpan == null)
                {
                    return false;
                }
                return viaSpan.Type == ViaSpanType.ThruHole;
            }

            return false;
        }

        /// <summary>
        /// Existence is checked before IsDefaultVia, so an unknown id reports "not found" rather
        /// than the default-via message.
        /// </summary>
        protected virtual string ValidateDeleteViaSpanOperation(IStackup stackup, ViaSpanId viaSpanId)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(viaSpanId.StackId);
            if (stack == null)
            {
                return String.Format("Stack not found: {0}", viaSpanId.StackId);
            }

            if (!stack.ViaSpans.ContainsKey(viaSpanId.Id))
            {
                return String.Format("Via type not found: {0}", viaSpanId.Id);
            }

            if (IsDefaultVia(stackup, stack, viaSpanId.Id))
            {
                return "Can't delete default via";
            }

            return null;
        }

        /// <summary>
        /// Any spans or layers that depend on the deleted span are left to the data model.
        /// </summary>
        protected virtual void DeleteViaSpanOperation(StackupDataModel stackupDataModel, ViaSpanId viaSpanId)
        {
            stackupDataModel.DeleteViaSpan(viaSpanId);
        }

        /// <summary>
        /// The span runs from the top electrical layer to the second layer in ElectricLayers order.
        /// </summary>
        protected virtual ViaSpanData CreateDefaultViaSpanData(IStackup stackup, Guid stackId, ViaSpanType? type)
        {
            var stackInfo = stackup.GetLayerStackInfo(stackId);
            // With one electrical layer StopLayerId is null, and with none both ids are null; the
            // type falls back to thru-hole and symmetry starts off.
            var viaSpanData = new ViaSpanData
            {
                Id = Guid.NewGuid(),
                Type = type ?? ViaSpanType.ThruHole,
                StartLayerId = stackInfo.TopElectricLayer?.Id,
                StopLayerId = stackInfo.ElectricLayers.Skip(1).FirstOrDefault()?.Id,
                IsSymmetric = false
            };
            return viaSpanData;
        }

        /// <summary>
        /// The base post-processing runs first, so the corrector sees layer changes it has already
        /// applied.
        /// </summary>
        protected override void PostProcessDataChangesImpl(IStackupDataTransactionContext transactionContext)
        {
            base.PostProcessDataChangesImpl(transactionContext);
            
            // Every via span in every stack is visited, not only changed ones; unchanged spans
            // still reach the corrector with NoPreference.
            foreach(var stack in transactionContext.Stackup.Stacks)
            {
                foreach (var viaSpan in stack.ViaSpans)
                {
                    PostProcessViaSpanChanges(transactionContext, stack, viaSpan);
                }
            }
        }

        private void PostProcessViaSpanChanges(IStackupDataTransactionContext transactionContext, ILayerStack stack, IViaSpan viaSpan)
        {
            // The editing mode is read at post-processing time, so a mode switched away from the
            // default turns correction off for the whole pass.
            if (EditingMode == EditingMode.PreserveLayerStackElectricalParameters)
            {
                if (ViaSpanCorrector != null)
                {
                    var preference = ViaSpanCorrectorPreference.NoPreference;

                    // A span with no tracked state, or no modified properties, keeps NoPreference.
                    var modifiedProperties = transactionContext.TransactionStateTracker.GetState(viaSpan)?.GetModifiedProperties();
                    if (modifiedProperties != null)
                    {
                        // Type outranks start layer, which outranks stop layer. If both
                        // StartLayerId and StopLayerId changed, the preference is KeepStartLayer.
                        if (modifiedProperties.Contains(nameof(IViaSpan.Type)))
                        {
                            preference = ViaSpanCorrectorPreference.KeepType;
                        }
                        else if (modifiedProperties.Contains(nameof(IViaSpan.StartLayerId)))
                        {
                            preference = ViaSpanCorrectorPreference.KeepStartLayer;
                        }
                        else if (modifiedProperties.Contains(nameof(IViaSpan.StopLayerId)))
                        {
                            preference = ViaSpanCorrectorPreference.KeepStopLayer;
                        }
                    }

                    // The corrector edits through the transaction's data model, so its corrections
                    // belong to the same transaction as the user's edit.
                    ViaSpanCorrector.CorrectViaSpan(transactionContext.StackupDataModel, viaSpan.ViaSpanId, preference);
                }
            }
        }
    }
}
