/*
 * Edits the drill spans of a stackup document and repairs them after each change. Each mutating
 * public method opens an editor scope and runs its virtual validator against the scope's stackup.
 * A non-null message from the validator becomes a thrown exception. Otherwise the matching virtual
 * operation applies the change to the scope's data model and the scope is completed. The Can*
 * methods run the same validators against the document's current stackup and only test for a null
 * message. After data changes, the post-processing override passes every drill span of every stack
 * to a lazily created corrector in Cooked mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Linq;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.LayerStackManager.Implementation.Correctors;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.StackupModel;
using Melnotro.LayerStackManager.ViewModel;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// One of base implementation of <see cref="IDrillSpanEditor"/> interface.
    /// It can be considered as a Model in MVVM pattern.
    /// See remarks of <see cref="StackupStackEditorBase"/> for details.
    /// </summary>
    public abstract class DrillSpanEditorBase
        : LayerSpanEditorBase, IDrillSpanEditorInternal
    {
        /// <summary>
        /// Built on first read of DrillSpanCorrector rather than in the constructor, so the virtual
        /// CreateDrillSpanCorrector factory is not called while a derived class is still being
        /// constructed, provided nothing reads the property earlier.
        /// </summary>
        private readonly Lazy<IDrillSpanCorrector> drillSpanCorrector;
        /// <summary>
        /// Resolved once in the constructor and used only by GetDrillSpanData to copy a drill
        /// span's properties into a new DrillSpanData.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
        private IMapper dataMapper;

        protected DrillSpanEditorBase([NotNull] IStackupDocumentInternal document) : base(document)
        {
            this.drillSpanCorrector = new Lazy<IDrillSpanCorrector>(this.CreateDrillSpanCorrector);

            // The mapper comes from the document's own container, keyed by the document data
            // mapping configuration, so each document may supply its own mapping.
            var mapperProvider = document.GetDocumentContainer().Resolve<IMapperProvider>();
            this.dataMapper = mapperProvider.GetMapper(Config.DocumentDataMapping);
        }

        /// <summary>
        /// Overrides the base default of Raw, so post-processing runs the corrector until
        /// SetEditingMode switches modes. The base constructor reads this value, and returning a
        /// constant keeps that read valid before derived fields exist.
        /// </summary>
        protected override EditingMode DefaultEditingMode => EditingMode.Cooked;

        public IDrillSpanCorrector DrillSpanCorrector => this.drillSpanCorrector.Value;

        /// <summary>
        /// Factory for the corrector returned by DrillSpanCorrector. Overrides can supply other
        /// correction rules and are marked as never returning null.
        /// </summary>
        [NotNull]
        protected virtual IDrillSpanCorrector CreateDrillSpanCorrector()
        {
            return new DefaultDrillSpanCorrector(this.Document);
        }

        public bool CanInsertDefaultDrillSpan(DrillSpanType? type, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            // Checks against the document's committed stackup. InsertDefaultDrillSpan re-runs the
            // same validator against the scope's stackup, so a true result here only predicts
            // success if nothing changes in between.
            return this.ValidateInsertDefaultDrillSpanOperation(this.Document.Stackup, stackId, type, refDrillSpanId, insertBefore) == null;
        }

        public DrillSpanData GetDrillSpanData(DrillSpanId drillSpanId)
        {
            var drillSpan = this.Document.Stackup.GetDrillSpan(drillSpanId);
            if (drillSpan == null)
            {
                return null;
            }

            var drillSpanData = new DrillSpanData();
            // Mapping fills the data object's properties from the model drill span.
            this.dataMapper.Map(drillSpan, drillSpanData);
            // Id is assigned after mapping, so the result carries the model's Id whatever the
            // mapping does with that property.
            drillSpanData.Id = drillSpan.Id;

            return drillSpanData;
        }

        public IDrillSpan InsertDefaultDrillSpan(DrillSpanType? type, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            // If validation throws, control leaves the using block before scope.Complete, so the
            // scope is disposed without being completed.
            using (var scope = this.BeginEditorScope())
            {
                var errMessage = this.ValidateInsertDefaultDrillSpanOperation(scope.Stackup, stackId, type, refDrillSpanId, insertBefore);
                if (errMessage != null)
                {
                    throw new Exception(errMessage);
                }

                // The edit goes through the scope's data model, and the corrector runs on the
                // transaction afterwards. The returned drill span is whatever the data model's
                // InsertDrillSpan returns.
                var result = this.InsertDefaultDrillSpanOperation(scope.StackupDataModel, stackId, type, refDrillSpanId, insertBefore);

                scope.Complete();

                return result;
            }
        }

        public bool CanInsertDrillSpan(IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            return this.ValidateInsertDrillSpanOperation(this.Document.Stackup, drillSpanData, stackId, refDrillSpanId, insertBefore) == null;
        }

        public IDrillSpan InsertDrillSpan(IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            using (var scope = this.BeginEditorScope())
            {
                // The caller supplies the data, including its Id, which becomes the new drill
                // span's key in the stack.
                var errMessage = this.ValidateInsertDrillSpanOperation(scope.Stackup, drillSpanData, stackId, refDrillSpanId, insertBefore);
                if (errMessage != null)
                {
                    throw new Exception(errMessage);
                }

                var result = this.InsertDrillSpanOperation(scope.StackupDataModel, drillSpanData, stackId, refDrillSpanId, insertBefore);

                scope.Complete();

                return result;
            }
        }

        public bool CanMoveDrillSpan(DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore)
        {
            return this.ValidateMoveDrillSpanOperation(this.Document.Stackup, drillSpanId, refDrillSpanId, insertBefore) == null;
        }

        public void MoveDrillSpan(DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore)
        {
            using (var scope = this.BeginEditorScope())
            {
                var errMessage = this.ValidateMoveDrillSpanOperation(scope.Stackup, drillSpanId, refDrillSpanId, insertBefore);
                if (errMessage != null)
                {
                    throw new Exception(errMessage);
                }

                // refDrillSpanId is a plain Guid. The validator looks it up in the moved drill's
                // own stack, so a move can only reorder spans within one stack.
                this.MoveDrillSpanOperation(scope.StackupDataModel, drillSpanId, refDrillSpanId, insertBefore);

                scope.Complete();
            }
        }

        public bool CanUpdateDrillSpan(IDrillSpanData drillSpanData, Guid stackId)
        {
            return this.ValidateUpdateDrillSpanOperation(this.Document.Stackup, drillSpanData, stackId) == null;
        }

        /// <summary>
        /// Only update takes a context, and it is forwarded unchanged into the editor scope.
        /// </summary>
        public virtual void UpdateDrillSpan(IDrillSpanData drillSpanData, Guid stackId, object context = null)
        {
            using (var scope = this.BeginEditorScope(context))
            {
                var errMessage = this.ValidateUpdateDrillSpanOperation(scope.Stackup, drillSpanData, stackId);
                if (errMessage != null)
                {
                    throw new Exception(errMessage);
                }

                this.UpdateDrillSpanOperation(scope.StackupDataModel, drillSpanData, stackId);

                scope.Complete();
            }
        }

        public bool CanDeleteDrillSpan(DrillSpanId drillSpanId)
        {
            return this.ValidateDeleteDrillSpanOperation(this.Document.Stackup, drillSpanId) == null;
        }

        public void DeleteDrillSpan(DrillSpanId drillSpanId)
        {
            using (var scope = this.BeginEditorScope())
            {
                var errMessage = this.ValidateDeleteDrillSpanOperation(scope.Stackup, drillSpanId);
                if (errMessage != null)
                {
                    throw new Exception(errMessage);
                }

                this.DeleteDrillSpanOperation(scope.StackupDataModel, drillSpanId);

                scope.Complete();
            }
        }

        /// <summary>
        /// Returns true only when the stack is symmetric and the span does not cross the stack's
        /// line of symmetry. An unknown id throws instead of returning false.
        /// </summary>
        public bool CanDrillSpanBeSymmetric(DrillSpanId drillSpanId, out string reason)
        {
            var drillSpan = this.Document.Stackup.GetDrillSpan(drillSpanId);
            if (drillSpan == null)
            {
                throw new ArgumentException($"Drill span not found: {drillSpanId}", nameof(drillSpanId));
            }

            // GetByKey is used without a null check because the drill span was already found in
            // this stackup.
            var stack = this.Document.Stackup.Stacks.GetByKey(drillSpan.DrillSpanId.StackId);
            var isCrossingLineOfSymmetry = stack.LayerStackInfo.IsLayerSpanCrossingLineOfSymmetry(drillSpan);

            // The non-symmetric stack reason takes priority. For example, a crossing span on a
            // non-symmetric stack reports only the non-symmetric reason, and a crossing span on a
            // symmetric stack reports the crossing reason.
            if (!stack.IsSymmetric)
            {
                reason = Properties.Resources.ToolTip_DrillCanNotBeMirroredOnNonSymmetricStack;
            }
            else if (isCrossingLineOfSymmetry)
            {
                reason = Properties.Resources.ToolTip_DrillCanNotBeMirroredIfCrossesLineOfSymmetry;
            }
            else
            {
                reason = null;
            }

            return stack.IsSymmetric && !isCrossingLineOfSymmetry;
        }

        public ILayerSpanData GetViaSpan(DrillSpanId drillSpanId)
        {
            var drill = this.Document.Stackup.GetDrillSpan(drillSpanId);
            if (drill == null)
            {
                return null;
            }

            ILayer startLayer = null;
            ILayer stopLayer = null;
            // Only Regular drills get a via span. For any other type both layers stay null and the
            // method returns null.
            if (drill.Type == DrillSpanType.Regular)
            {
                // Comparisons use master layer indices. For example, with the top electric layer
                // at index 0, the bottom electric layer at 7 and a top-down drill stopping at 3,
                // the via runs from the stop layer to the bottom electric layer. A drill stopping
                // at 7 gets no via.
                var stackInfo = this.Document.Stackup.GetLayerStackInfo(drillSpanId.StackId);
                var startIndex = stackInfo.GetMasterLayerIndex(drill.StartLayerId);
                var stopIndex = stackInfo.GetMasterLayerIndex(drill.StopLayerId);
                // A non-negative span length counts as a top-down drill. Its via continues from
                // the stop layer to the bottom electric layer, but only if the stop index is before
                // the bottom electric layer index.
                if (!(drill.LayerSpanLength < 0) && stopIndex < stackInfo.GetMasterLayerIndex(stackInfo.BotElectricLayer?.Id))
                {
                    startLayer = stackInfo.GetLayer(drill.StopLayerId);
                    stopLayer = stackInfo.BotElectricLayer;
                }
                else if (drill.LayerSpanLength < 0 && stopIndex > stackInfo.GetMasterLayerIndex(stackInfo.TopElectricLayer?.Id))
                {
                    startLayer = stackInfo.GetLayer(drill.StopLayerId);
                    stopLayer = stackInfo.TopElectricLayer;
                }
            }

            // Both ends must be resolved. A stop layer that GetLayer does not find also yields
            // null.
            if (startLayer != null && stopLayer != null)
            {
                return new LayerSpanData(startLayer.Id, stopLayer.Id);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure's message is returned. A null refDrillSpanId
        /// skips the reference check, and a null type is accepted whenever the stack allows any
        /// drill type.
        /// </summary>
        protected virtual string ValidateInsertDefaultDrillSpanOperation(IStackup stackup, Guid stackId, DrillSpanType? type, Guid? refDrillSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return $"Stack not found: {stackId}";
            }

            if (refDrillSpanId.HasValue && !stack.DrillSpans.ContainsKey(refDrillSpanId.Value))
            {
                return $"Reference drill span not found: {refDrillSpanId.Value}";
            }

            // Materialized once so that Any and Contains do not each enumerate the service's
            // result.
            var allowedDrillTypes = this.StackupInfoService.GetAvailableDrillSpanTypesForStack(stackId).ToArray();
            if (!allowedDrillTypes.Any())
            {
                return "Drills are not allowed for specified stack";
            }

            if (type != null && !allowedDrillTypes.Contains(type.Value))
            {
                return $"Drill of type {type} is not allowed for specified stack";
            }

            return null;
        }

        protected virtual IDrillSpan InsertDefaultDrillSpanOperation(StackupDataModel stackupDataModel, Guid stackId, DrillSpanType? type, Guid? refDrillSpanId, bool insertBefore)
        {
            var stackup = stackupDataModel.Stackup;
            var stack = stackup.Stacks.GetByKey(stackId);

            // The default data is built from the transaction's stackup, and its freshly generated
            // Guid becomes the new drill span's key.
            var drillSpanData = this.CreateDefaultDrillSpanData(stackup, stackId, type);
            return stackupDataModel.InsertDrillSpan(stackId, drillSpanData.Id, drillSpanData, refDrillSpanId, insertBefore);
        }

        /// <summary>
        /// Like the default-insert validation, except that the type comes from the supplied data
        /// and is always checked, and the data's Id must not be empty.
        /// </summary>
        protected virtual string ValidateInsertDrillSpanOperation(IStackup stackup, IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return $"Stack not found: {stackId}";
            }

            if (refDrillSpanId.HasValue && !stack.DrillSpans.ContainsKey(refDrillSpanId.Value))
            {
                return $"Reference drill type span not found: {refDrillSpanId.Value}";
            }

            var allowedDrillTypes = this.StackupInfoService.GetAvailableDrillSpanTypesForStack(stackId).ToArray();
            if (!allowedDrillTypes.Any())
            {
                return "Drills are not allowed for specified stack";
            }

            // The supplied Id is used directly as the drill span's key when inserting, so an empty
            // Guid is rejected here.
            if (drillSpanData.Id.Equals(Guid.Empty))
            {
                return "Drill type id can not be empty";
            }

            if (!allowedDrillTypes.Contains(drillSpanData.Type))
            {
                return $"Drill of type {drillSpanData.Type} is not allowed for specified stack";
            }

            return null;
        }

        protected virtual IDrillSpan InsertDrillSpanOperation(StackupDataModel stackupDataModel, IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore)
        {
            return stackupDataModel.InsertDrillSpan(stackId, drillSpanData.Id, drillSpanData, refDrillSpanId, insertBefore);
        }

        /// <summary>
        /// Both the moved drill span and the reference drill span must exist in the stack named by
        /// drillSpanId.
        /// </summary>
        protected virtual string ValidateMoveDrillSpanOperation(IStackup stackup, DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(drillSpanId.StackId);
            if (stack == null)
            {
                return $"Stack not found: {drillSpanId.StackId}";
            }

            if (!stack.DrillSpans.ContainsKey(drillSpanId.Id))
            {
                return $"Drill type not found: {drillSpanId.Id}";
            }

            if (!stack.DrillSpans.ContainsKey(refDrillSpanId))
            {
                return $"Reference drill type not found: {refDrillSpanId}";
            }

            return null;
        }

        protected virtual void MoveDrillSpanOperation(StackupDataModel stackupDataModel, DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore)
        {
            stackupDataModel.MoveDrillSpan(drillSpanId.StackId, drillSpanId.Id, refDrillSpanId, insertBefore);
        }

        /// <summary>
        /// The drill span is located by drillSpanData.Id within stackId, so the data's Id selects
        /// which span is updated. The new type must be one the stack allows.
        /// </summary>
        protected virtual string ValidateUpdateDrillSpanOperation(IStackup stackup, IDrillSpanData drillSpanData, Guid stackId)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack == null)
            {
                return $"Stack not found: {stackId}";
            }

            if (!stack.DrillSpans.ContainsKey(drillSpanData.Id))
            {
                return $"Drill type not found: {drillSpanData.Id}";
            }


            var allowedDrillTypes = this.StackupInfoService.GetAvailableDrillSpanTypesForStack(stackId).ToArray();
            if (!allowedDrillTypes.Any())
            {
                return "Drills are not allowed for specified stack";
            }

            if (!allowedDrillTypes.Contains(drillSpanData.Type))
            {
                return $"Drill of type {drillSpanData.Type} is not allowed for specified stack";
            }

            return null;
        }

        protected virtual void UpdateDrillSpanOperation(StackupDataModel stackupDataModel, IDrillSpanData drillSpanData, Guid stackId)
        {
            // The id is rebuilt from the data's Id and the given stack, matching the lookup the
            // validator performed.
            stackupDataModel.UpdateDrillSpan(new DrillSpanId(drillSpanData.Id, stackId), drillSpanData);
        }

        /// <summary>
        /// Only existence is checked. Deleting requires that both the stack and the drill span
        /// within it are found.
        /// </summary>
        protected virtual string ValidateDeleteDrillSpanOperation(IStackup stackup, DrillSpanId drillSpanId)
        {
            var stack = stackup.Stacks.Dictionary.GetOrDefault(drillSpanId.StackId);
            if (stack == null)
            {
                return $"Stack not found: {drillSpanId.StackId}";
            }

            if (!stack.DrillSpans.ContainsKey(drillSpanId.Id))
            {
                return $"Drill type not found: {drillSpanId.Id}";
            }

            return null;
        }

        protected virtual void DeleteDrillSpanOperation(StackupDataModel stackupDataModel, DrillSpanId drillSpanId)
        {
            stackupDataModel.DeleteDrillSpan(drillSpanId);
        }

        /// <summary>
        /// A default drill runs from the top electric layer to the second entry of ElectricLayers.
        /// For example, with electric layers L1, L2 and L3, it spans L1 to L2. With a single
        /// electric layer, StopLayerId is null, and a null type becomes Regular.
        /// </summary>
        protected virtual DrillSpanData CreateDefaultDrillSpanData(IStackup stackup, Guid stackId, DrillSpanType? type)
        {
            var stackInfo = stackup.GetLayerStackInfo(stackId);

            var data = new DrillSpanData
            {
                Id = Guid.NewGuid(),
                Type = type ?? DrillSpanType.Regular,
                StartLayerId = stackInfo.TopElectricLayer?.Id,
                StopLayerId = stackInfo.ElectricLayers.Skip(1).FirstOrDefault()?.Id,
                IsSymmetric = false,
            };

            return data;
        }

        /// <summary>
        /// Base processing runs first. Then every drill span in every stack is visited, not only
        /// those the transaction touched, and change tracking only affects each span's correction
        /// preference.
        /// </summary>
        protected override void PostProcessDataChangesImpl(IStackupDataTransactionContext transactionContext)
        {
            base.PostProcessDataChangesImpl(transactionContext);

            foreach (var stack in transactionContext.Stackup.Stacks)
            {
                foreach (var drillSpan in stack.DrillSpans)
                {
                    PostProcessDrillSpanChanges(transactionContext, stack, drillSpan);
                }
            }
        }

        /// <summary>
        /// Does nothing in Raw mode. In Cooked mode every drill span is corrected, and a span with
        /// no tracked state falls back to NoPreference because the pattern match fails on null.
        /// </summary>
        private void PostProcessDrillSpanChanges(IStackupDataTransactionContext transactionContext, ILayerStack stack, IDrillSpan drillSpan)
        {
            if (this.EditingMode == EditingMode.Cooked && this.DrillSpanCorrector != null)
            {
                var preference = DrillSpanCorrectorPreference.NoPreference;
                // Priority is Type, then StartLayerId, then StopLayerId. For example, a
                // transaction that changed both StartLayerId and StopLayerId yields
                // KeepStartLayer.
                if (transactionContext.TransactionStateTracker.GetState(drillSpan)?.GetModifiedProperties() is IEnumerable<string> modifiedProps)
                {
                    if (modifiedProps.Contains(nameof(IDrillSpan.Type)))
                    {
                        preference = DrillSpanCorrectorPreference.KeepType;
                    }
                    else if (modifiedProps.Contains(nameof(IDrillSpan.StartLayerId)))
                    {
                        preference = DrillSpanCorrectorPreference.KeepStartLayer;
                    }
                    else if (modifiedProps.Contains(nameof(IDrillSpan.StopLayerId)))
                    {
                        preference = DrillSpanCorrectorPreference.KeepStopLayer;
                    }
                }

                // Correction is applied through the transaction's data model by id, so its edits
                // join the same transaction as the original change.
                this.DrillSpanCorrector.CorrectDrillSpan(transactionContext.StackupDataModel, drillSpan.DrillSpanId, preference);
            }
        }
    }
}
