/*
 * Performs layer edits on a stackup document: inserting default or caller-supplied layers, placing
 * a layer by its type ("intelli" add), moving, updating and deleting layers, and changing layer
 * materials. Most mutating methods open an editor scope, run a Validate* method that returns an
 * error string or null, throw on an error, run the matching *Operation, and complete the scope
 * only when that operation reports success. The Can* queries run the same validation against the
 * live stackup, then run the operation on a cloned stackup and compare layer stack info before and
 * after. Operations and Select*Handler methods are virtual, so derived editors can change
 * behaviour, and the On* hooks keep stack templates and branch section links in step. After each
 * transaction, PostProcessDataChangesImpl normalises changed length values and keeps foil weight
 * and thickness consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service.Validation;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Implementation.Helpers;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Properties;
using Melnotro.LayerStackManager.Services;
using Layer = Melnotro.LayerStackManager.Implementation.DataModel.Layer;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    #region Using directives

    using DataModel;
    using Infrastructure.Data;
    using Infrastructure.Mapping;

    #endregion
    /// <summary>
    /// Abstract editor: derived classes adjust the rules by overriding the virtual operations, the
    /// handler selectors, ShouldIsolateLayer, IsLayerNotRemovable, CanEditPropertyImpl and the
    /// transformation checks.
    /// </summary>
    public abstract class LayerEditorBase : StackupEntityEditorBase, ILayerEditor, ILayerEditorInternal
    {
        /// <summary>
        /// Resolved once in the constructor and used only by GetLayerData to copy a layer's values
        /// into a LayerData.
        /// </summary>
        private readonly IMapper dataMapper;
        /// <summary>
        /// Threshold for foil post-processing. When a foil layer has a thickness and its stored
        /// weight is below 0.1 oz, or it has no weight, the weight is recomputed from the
        /// thickness. A weight at or above this value is left as it is.
        /// </summary>
        private readonly MassValue minimumWeight = new MassValue(0.1, MassUnit.oz);

        /// <summary>
        /// Fetches the mapper for Config.DocumentDataMapping from the document's container at
        /// construction time. The document passed in must already be able to resolve
        /// IMapperProvider.
        /// </summary>
        public LayerEditorBase(IStackupDocumentInternal document)
            : base(document)
        {
            var mapperProvider = document.GetDocumentContainer().Resolve<IMapperProvider>();
            dataMapper = mapperProvider.GetMapper(Config.DocumentDataMapping);
        }

        #region ILayerEditor
        /// <summary>
        /// Returns true only for a switch between isolation core and isolation prepreg, in either
        /// direction. Null on either side returns false, and so does an unchanged type (core to
        /// core). UpdateLayerImpl uses this to keep a material across a core/prepreg switch even
        /// when the material type does not fit the new type's material property.
        /// </summary>
        public static bool IsLayerTypesCompatible(ITypeMetadata oldLayerType, ITypeMetadata newLayerType)
        {
            if (oldLayerType == null || newLayerType == null)
            {
                return false;
            }
            if (oldLayerType.IsIsolationCore() && newLayerType.IsIsolationPrepreg())
            {
                return true;
            }
            if (oldLayerType.IsIsolationPrepreg() && newLayerType.IsIsolationCore())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null for an unknown layer. The mapper fills the LayerData first, and then Id is
        /// assigned from the layer, so the result carries the layer's own id whatever the mapping
        /// copied.
        /// </summary>
        public LayerData GetLayerData(LayerId layerId)
        {
            var layer = Document.Stackup.GetLayer(layerId);
            if (layer == null)
            {
                return null;
            }
            var result = new LayerData();
            dataMapper.Map(layer, result);
            result.Id = layer.Id;
            return result;
        }
        /// <summary>
        /// Dry-run check: validation comes first, and then the insert runs on a clone of the
        /// document's stackup, so the live document is not touched. One shortcut applies: if the
        /// stack has exactly one electric layer and the new type is electrical, the method returns
        /// true without simulating.
        /// </summary>
        public bool CanInsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            if (ValidateInsertDefaultLayerOperation(Document.Stackup, null, layerTypeId, stackId, refLayerId, insertBefore) != null)
            {
                return false;
            }
            // The clone takes the insert, and layerStack points into the clone. Reading
            // LayerStackInfo again after the insert gives the state to compare with
            // stackInfoBefore.
            var clonedStackupDataModel = Document.CloneStackup();
            var layerStack = clonedStackupDataModel.Stackup.Stacks[stackId];
            var stackInfoBefore = layerStack.LayerStackInfo;
            // Example: a stack with a single copper layer, asked to take another electrical layer,
            // returns true here before any insert is tried on the clone.
            if (stackInfoBefore.ElectricLayers.Count == 1 && layerTypeId.IsElectricalLayerTypeId())
            {
                return true;
            }
            // A null result from the simulated insert means the operation produced no layer, and
            // that counts as not allowed.
            if (InsertDefaultLayerOperation(clonedStackupDataModel, null, layerTypeId, stackId, refLayerId, insertBefore) == null)
            {
                return false;
            }
            var stackInfoAfter = layerStack.LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Lazy iterator, so it reads the document's state tracker when it is enumerated, not when
        /// it is called. It first yields the properties modified on the layer object, then those
        /// modified in its property collection. If the layer has no tracked state, nothing is
        /// yielded, including changes to the collection.
        /// </summary>
        public IEnumerable<string> GetModifiedLayerProperties(LayerId layerId)
        {
            var layer = Document.Stackup.GetLayer(layerId);
            if (layer == null)
            {
                yield break;
            }
            var layerState = Document.DataStateTracker.GetState(layer);
            if(layerState == null)
            {
                yield break;
            }
            foreach (var x in layerState.GetModifiedProperties())
            {
                yield return x;
            }
            var propertyCollectionState = Document.DataStateTracker.GetState(layer.Properties);
            if (propertyCollectionState == null)
            {
                yield break;
            }
            foreach (var x in propertyCollectionState.GetModifiedProperties())
            {
                yield return x;
            }
        }
        /// <summary>
        /// Opens an editor scope only to read the scope's stackup and never completes it. Unlike
        /// the other Can* methods, an unknown layer raises ArgumentException instead of returning
        /// false. The result is whether the layer's type declares a material property.
        /// </summary>
        public bool CanEditLayerMaterialProperty(LayerId layerId)
        {
            using (var scope = BeginEditorScope())
            {
                var layer = scope.StackupDataModel.Stackup.GetLayer(layerId);
                if (layer == null)
                {
                    throw new ArgumentException($"Layer not found: {layerId}", "layerId");
                }
                return layer.Type.GetLayerMaterialProperty() != null;
            }
        }
        /// <summary>
        /// Looks the material up by id and applies it through UpdateMaterialImpl, which can also
        /// switch the layer to a derived type that fits the material. If no library has the id,
        /// nothing changes, but the scope is still completed.
        /// </summary>
        public void EditLayerMaterialProperty(LayerId layerId, Guid materialId)
        {
            using (var scope = BeginEditorScope())
            {
                var layer = scope.StackupDataModel.Stackup.GetLayer(layerId);
                if (layer == null)
                {
                    throw new ArgumentException($"Layer not found: {layerId}", "layerId");
                }

                // The document's own material library is searched first and the default library
                // second. If either library reference is null, the ?. chain skips it, and if both
                // miss, material stays null.
                var material = Document.MaterialLibrary?.Library.GetEntity(materialId) ?? Document.DefaultMaterialLibrary?.GetEntity(materialId);
                if (material != null)
                {
                    using (var updateLayerScope = scope.StackupDataModel.NewUpdateLayerScope())
                    {
                        UpdateMaterialImpl(scope.StackupDataModel, layerId, layer, material, updateLayerScope);
                    }
                }

                scope.Complete();
            }
        }
        /// <summary>
        /// Creates a new stack in the given branch section and stores its id in the scope's editor
        /// settings. It then inserts options.LayerCount default layers into the stack, adding
        /// dielectric around electric layers only when IncludeDielectric is set. It returns the new
        /// stack's id. With LayerCount 0, an empty stack is still created, given templates and
        /// completed.
        /// </summary>
        public Guid? InsertLayersWithStackToSection(Guid layerTypeId, BranchSectionId sectionId, InsertOptions options)
        {
            Guid? result = null;

            using (var scope = BeginEditorScope())
            {
                var stack = scope.StackupDataModel.InsertNewLayerStackToSection(sectionId);
                result = stack.Id;
                scope.EditorSettings.LayerEditorSettings.StackId = result;

                // Each iteration passes no reference layer and insertBefore false, so where each
                // layer goes is decided by StackupDataModel.InsertLayer's handling of a null
                // reference.
                for (var iLayer = 0; iLayer < options.LayerCount; iLayer++)
                {
                    var layer = InsertDefaultLayerImpl(scope.StackupDataModel, null, layerTypeId, stack.Id, null, false);
                    // This calls InsertDefaultLayerImpl directly rather than
                    // InsertDefaultLayerOperation, so isolation can be skipped here when
                    // options.IncludeDielectric is false.
                    if (layer != null && ShouldIsolateLayer(layer) && options.IncludeDielectric)
                    {
                        EnsureLayerIsolatedImpl(scope.StackupDataModel, layer);
                    }
                }

                // System update
                scope.StackupDataModel.UpdateLayerStackInfo(stack);
                // The transmission lines, the section position and the stack template are set up
                // only after all layers are inserted and the stack info has been refreshed.
                scope.StackupDataModel.InsertDefaultTransmissionLines(stack);
                scope.StackupDataModel.UpdateLayerStackPosition(sectionId, stack);
                scope.StackupDataModel.CreateStackTemplate(stack);


                scope.Complete();
            }
            return result;
        }
        /// <summary>
        /// Validates once, then inserts options.LayerCount default layers at the same reference
        /// position and returns the first one inserted. IncludeDielectric defaults to true when no
        /// options are given. If any insert yields null, the method returns null before
        /// scope.Complete, so none of this call's inserts are committed by it.
        /// </summary>
        public ILayer BatchInsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore, InsertOptions? options = null)
        {
            using (var scope = BeginEditorScope())
            {
                scope.EditorSettings.LayerEditorSettings.StackId = stackId;
                var validationResult = ValidateInsertDefaultLayerOperation(scope.Stackup, null, layerTypeId, stackId, refLayerId, insertBefore);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }

                // Count is 1 without options. A count of 0 or less skips the loop, still completes
                // the scope, and returns null, because FirstOrDefault of an empty list is null.
                var count = options?.LayerCount ?? 1;
                var layers = new List<ILayer>();
                for (var i = 0; i < count; i++)
                {
                    var layer = InsertDefaultLayerImpl(scope.StackupDataModel, null, layerTypeId, stackId, refLayerId, insertBefore);
                    // Isolation here mirrors InsertDefaultLayerOperation but can be turned off
                    // through options, which that method cannot do.
                    if (layer != null && ShouldIsolateLayer(layer))
                    {
                        if (options?.IncludeDielectric ?? true)
                        {
                            EnsureLayerIsolatedImpl(scope.StackupDataModel, layer);
                        }
                    }
                    if (layer == null)
                    {
                        return null;
                    }
                    layers.Add(layer);
                }
                scope.Complete();
                return layers.FirstOrDefault();
            }
        }
        /// <summary>
        /// Single-layer counterpart of BatchInsertDefaultLayer, always with isolation through
        /// InsertDefaultLayerOperation. A null layer returns null without completing the scope.
        /// </summary>
        public ILayer InsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            using (var scope = BeginEditorScope())
            {
                // The target stack id is stored in the scope's editor settings before validation,
                // so it is set even when validation throws.
                scope.EditorSettings.LayerEditorSettings.StackId = stackId;
                var validationResult = ValidateInsertDefaultLayerOperation(scope.Stackup, null, layerTypeId, stackId, refLayerId, insertBefore);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                var layer = InsertDefaultLayerOperation(scope.StackupDataModel, null, layerTypeId, stackId, refLayerId, insertBefore);
                if (layer == null)
                {
                    return null;
                }

                scope.Complete();
                return layer;
            }
        }


        /// <summary>
        /// Dry run of InsertLayer on a cloned stackup. It fails if validation fails, if no layer
        /// results, or if the stack info after the insert is worse than before according to
        /// IsLayerStackTransformationValid.
        /// </summary>
        public bool CanInsertLayer(ILayerData layerData, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            if (ValidateInsertLayerOperation(Document.Stackup, layerData, stackId, refLayerId, insertBefore) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var layerStack = clonedStackupDataModel.Stackup.Stacks[stackId];
            var stackInfoBefore = layerStack.LayerStackInfo;
            if (InsertLayerOperation(clonedStackupDataModel,
                layerData,
                stackId, refLayerId, insertBefore) == null)
            {
                return false;
            }

            var stackInfoAfter = layerStack.LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Inserts a layer described by layerData. The scope is completed only when a layer was
        /// produced, and a validation error is thrown as a plain Exception carrying the message.
        /// </summary>
        public ILayer InsertLayer(ILayerData layerData, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateInsertLayerOperation(scope.Stackup, layerData, stackId, refLayerId, insertBefore);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                var layer = InsertLayerOperation(scope.StackupDataModel, layerData, stackId, refLayerId, insertBefore);
                if (layer != null)
                {
                    scope.Complete();
                }
                return layer;
            }
        }


        /// <summary>
        /// Dry run of IntelliAddLayer on a clone. Validation also requires
        /// SelectIntelliAddLayerHandler to return a handler for the layer type.
        /// </summary>
        public bool CanIntelliAddLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId)
        {
            if (ValidateIntelliAddLayerOperation(Document.Stackup, layerTypeId, stackId, refLayerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var layerStack = clonedStackupDataModel.Stackup.Stacks[stackId];
            var stackInfoBefore = layerStack.LayerStackInfo;
            if (IntelliAddLayerOperation(clonedStackupDataModel, layerTypeId, stackId, refLayerId) == null)
            {
                return false;
            }
            var stackInfoAfter = layerStack.LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Adds a layer of the given type at a position chosen by the type's handler. If the
        /// handler returns null, nothing is completed and null is returned.
        /// </summary>
        public ILayer IntelliAddLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId)
        {
            using (var scope = BeginEditorScope())
            {

                scope.EditorSettings.LayerEditorSettings.StackId = stackId;
                var validationResult = ValidateIntelliAddLayerOperation(scope.Stackup, layerTypeId, stackId, refLayerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                var layer = IntelliAddLayerOperation(scope.StackupDataModel, layerTypeId, stackId, refLayerId);
                if (layer != null)
                {
                    scope.Complete();
                }

                return layer;
            }
        }


        /// <summary>
        /// Dry run of MoveLayer in the layer's own stack on a cloned stackup. A move that the data
        /// model reports as failed returns false.
        /// </summary>
        public bool CanMoveLayer(LayerId layerId, Guid refLayerId, bool insertBefore)
        {
            if (ValidateMoveLayerOperation(Document.Stackup, layerId, refLayerId, insertBefore) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var layerStack = clonedStackupDataModel.Stackup.Stacks[layerId.StackId];
            var stackInfoBefore = layerStack.LayerStackInfo;
            if (!MoveLayerOperation(clonedStackupDataModel, layerId, refLayerId, insertBefore))
            {
                return false;
            }
            var stackInfoAfter = layerStack.LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Moves the layer next to refLayerId. The scope is completed only when
        /// StackupDataModel.MoveLayer reports success.
        /// </summary>
        public void MoveLayer(LayerId layerId, Guid refLayerId, bool insertBefore)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateMoveLayerOperation(scope.Stackup, layerId, refLayerId, insertBefore);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                if (MoveLayerOperation(scope.StackupDataModel, layerId, refLayerId, insertBefore))
                {
                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// Same pattern as CanMoveLayer. The stack info after the move is fetched again through
        /// Stacks, by the layer's stack id.
        /// </summary>
        public bool CanMoveLayerOnePositionUp(LayerId layerId)
        {
            // Besides checking that the stack and the layer exist, validation requires the handler
            // selector it consults to return a handler.
            if (ValidateMoveLayerOnePositionUpOperation(Document.Stackup, layerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var stackInfoBefore = clonedStackupDataModel.Stackup.Stacks[layerId.StackId].LayerStackInfo;
            if (!MoveLayerOnePositionUpOperation(clonedStackupDataModel, layerId))
            {
                return false;
            }
            var stackInfoAfter = clonedStackupDataModel.Stackup.Stacks[layerId.StackId].LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Swaps the layer with the one directly above it through the selected handler. The scope
        /// is completed only when the handler returns true.
        /// </summary>
        public void MoveLayerOnePositionUp(LayerId layerId)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateMoveLayerOnePositionUpOperation(scope.Stackup, layerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                if (MoveLayerOnePositionUpOperation(scope.StackupDataModel, layerId))
                {
                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// Dry run of the one-step move down on a cloned stackup, with the same before/after
        /// comparison as the up variant.
        /// </summary>
        public bool CanMoveLayerOnePositionDown(LayerId layerId)
        {
            if (ValidateMoveLayerOnePositionDownOperation(Document.Stackup, layerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var stackInfoBefore = clonedStackupDataModel.Stackup.Stacks[layerId.StackId].LayerStackInfo;
            if (!MoveLayerOnePositionDownOperation(clonedStackupDataModel, layerId))
            {
                return false;
            }
            var stackInfoAfter = clonedStackupDataModel.Stackup.Stacks[layerId.StackId].LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Downward counterpart of MoveLayerOnePositionUp.
        /// </summary>
        public void MoveLayerOnePositionDown(LayerId layerId)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateMoveLayerOnePositionDownOperation(scope.Stackup, layerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                if (MoveLayerOnePositionDownOperation(scope.StackupDataModel, layerId))
                {
                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// Intelli moves compare the info of every stack in the stackup, not just the layer's own,
        /// through IsStackupTransformationValid.
        /// </summary>
        public bool CanIntelliMoveLayerUp(LayerId layerId)
        {
            if (ValidateIntelliMoveLayerUpOperation(Document.Stackup, layerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var stackupInfosBefore = clonedStackupDataModel.Stackup.GetLayerStackInfos();
            if (!IntelliMoveLayerUpOperation(clonedStackupDataModel, layerId))
            {
                return false;
            }
            return IsStackupTransformationValid(stackupInfosBefore, clonedStackupDataModel.Stackup.GetLayerStackInfos());
        }
        /// <summary>
        /// The handler already reverts its own moves when a result is not valid. The stackup-wide
        /// check is repeated here, and the scope is completed only when both the handler and the
        /// check succeed.
        /// </summary>
        public void IntelliMoveLayerUp(LayerId layerId)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateIntelliMoveLayerUpOperation(scope.Stackup, layerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                var stackInfosBefore = scope.Stackup.GetLayerStackInfos();
                if (IntelliMoveLayerUpOperation(scope.StackupDataModel, layerId) && IsStackupTransformationValid(stackInfosBefore, scope.Stackup.GetLayerStackInfos()))
                {
                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// Downward counterpart of CanIntelliMoveLayerUp, again comparing all stacks before and
        /// after on a clone.
        /// </summary>
        public bool CanIntelliMoveLayerDown(LayerId layerId)
        {
            if (ValidateIntelliMoveLayerDownOperation(Document.Stackup, layerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var stackupInfosBefore = clonedStackupDataModel.Stackup.GetLayerStackInfos();
            if (!IntelliMoveLayerDownOperation(clonedStackupDataModel, layerId))
            {
                return false;
            }
            return IsStackupTransformationValid(stackupInfosBefore, clonedStackupDataModel.Stackup.GetLayerStackInfos());
        }
        /// <summary>
        /// Downward counterpart of IntelliMoveLayerUp. The validity check is repeated on the live
        /// scope before the scope is completed.
        /// </summary>
        public void IntelliMoveLayerDown(LayerId layerId)
        {
            using (var scope = BeginEditorScope())
            {
                var validationResult = ValidateIntelliMoveLayerDownOperation(scope.Stackup, layerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                var stackInfosBefore = scope.Stackup.GetLayerStackInfos();
                if (IntelliMoveLayerDownOperation(scope.StackupDataModel, layerId) && IsStackupTransformationValid(stackInfosBefore, scope.Stackup.GetLayerStackInfos()))
                {
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Returns false for an unknown layer, for a property id not declared by the layer's type,
        /// or for a read-only property. Otherwise CanEditPropertyImpl decides, and the base version
        /// of it allows the edit.
        /// </summary>
        public bool CanEditProperty(LayerId layerId, PropertyId propertyId)
        {
            var layer = Document.Stackup.GetLayer(layerId);
            if( layer == null)
            {
                return false;
            }
            var property = layer.Type.Properties.Dictionary.GetOrDefault(propertyId);
            if(property == null || property.IsReadOnly)
            {
                return false;
            }
            return CanEditPropertyImpl(Document.Stackup, layer, property);
        }

        #region UpdateLayer
        /// <summary>
        /// Validation only: unlike the insert, move and delete checks, no change is simulated on a
        /// clone.
        /// </summary>
        public bool CanUpdateLayer(ILayerData layerData, Guid stackId)
        {
            return ValidateUpdateLayerOperation(Document.Stackup, layerData, stackId) == null;
        }
        /// <summary>
        /// The optional config delegate adjusts the EditorSettings of this scope. For example,
        /// LayerEditorSettings.ForceUpdateMaterial makes UpdateLayerImpl reapply the material even
        /// when it is unchanged.
        /// </summary>
        public void UpdateLayer(ILayerData layerData, Guid stackId, Action<EditorSettings> config = null)
        {
            using (var scope = BeginEditorScope(config))
            {
                var validationResult = ValidateUpdateLayerOperation(scope.Stackup, layerData, stackId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                if (UpdateLayerOperation(scope.StackupDataModel, layerData, stackId, scope.EditorSettings))
                {
                    scope.Complete();
                }
            }
        }
        #endregion

        #region DeleteLayer
        /// <summary>
        /// Simulates the delete on a clone with ignoreShared false, so the check follows the
        /// DeleteSharedLayer path whatever the user later picks in DeleteLayer.
        /// </summary>
        public bool CanDeleteLayer(LayerId layerId)
        {
            if (ValidateDeleteLayerOperation(Document.Stackup, layerId) != null)
            {
                return false;
            }
            var clonedStackupDataModel = Document.CloneStackup();
            var layerStack = clonedStackupDataModel.Stackup.Stacks[layerId.StackId];
            var stackInfoBefore = layerStack.LayerStackInfo;
            if (!DeleteLayerOperation(clonedStackupDataModel, layerId, false))
            {
                return false;
            }
            var stackInfoAfter = layerStack.LayerStackInfo;
            return IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
        }
        /// <summary>
        /// Layers that are shared and present in more than one stack need the user's answer before
        /// anything is deleted. If the layer is the first or last shared electrical layer of its
        /// stack, a three-way dialog decides: Cancel aborts, Left deletes with ignoreShared false,
        /// and any other answer deletes with ignoreShared true. Other shared layers get a yes/no
        /// question. All remaining layers are deleted directly.
        /// </summary>
        public void DeleteLayer(LayerId layerId, Action<EditorSettings> config = null)
        {
            // These lookups and the dialogs read the live document before any editor scope is
            // open. The private DeleteLayerImpl then opens its own scope and validates again.
            ILayerStack layerStack = Document.Stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            ILayer layer = layerStack?.Layers.Dictionary.GetOrDefault(layerId.Id);
            if (layer != null && layer.IsShared && IsUsedInSeveralStacks(layerId))
            {
                if (IsOuterSharedElectricalLayerInCurrentStack(layerStack, layer))
                {
                    // The context starts with Cancel as its result, so if running the process
                    // leaves the result unchanged, the deletion is abandoned.
                    var deleteTopSharedElectricalLayerContext = new DialogProcessContext(
                        title: Resources.Messaging_Stackup_DeleteTopSharedTitle,
                        question: Resources.Messaging_Stackup_DeleteTopSharedQuestion,
                        result: DialogProcessResult.Cancel,
                        availableResults: new[]
                        {
                            DialogProcessResult.Left,
                            DialogProcessResult.Right,
                            DialogProcessResult.Cancel
                        });

                    var deleteTopSharedElectricalLayerProcess = Document
                        .InteractiveProcessFactory
                        .CreateFor(deleteTopSharedElectricalLayerContext);
                    deleteTopSharedElectricalLayerProcess.Run();

                    if (deleteTopSharedElectricalLayerProcess.Context.Result == DialogProcessResult.Cancel)
                    {
                        return;
                    }
            
                    // Left maps to ignoreShared false, which goes through
                    // StackupDataModel.DeleteSharedLayer. Right maps to true, which calls
                    // DeleteLayer with the flag set.
                    DeleteLayerImpl(layerId, config, deleteTopSharedElectricalLayerProcess.Context.Result != DialogProcessResult.Left);

                    return;
                }

                // The initial result is null, so only an explicit Yes deletes. Any other outcome
                // returns without changes.
                var deleteSharedLayerContext = new ConfirmationProcessContext(
                    title: Resources.Messaging_Stackup_DeleteTopSharedTitle,
                    question: Resources.Messaging_Stackup_DeleteSharedQuestion,
                    result: null);
                var deleteSharedLayerProcess = Document
                    .InteractiveProcessFactory
                    .CreateFor(deleteSharedLayerContext);
                deleteSharedLayerProcess.Run();
                if(deleteSharedLayerProcess.Context.Result == ConfirmationResult.Yes)
                {
                    DeleteLayerImpl(layerId, config, false);
                    return;
                }
                return;
            }
            DeleteLayerImpl(layerId, config, false);
        }

        /// <summary>
        /// Runs one delete in its own editor scope. The validation inside the scope repeats the
        /// checks against the scope's stackup, because the user dialog may have run in between.
        /// </summary>
        private void DeleteLayerImpl(LayerId layerId, Action<EditorSettings> config, bool ignoreShared)
        {
            using (var scope = BeginEditorScope(config))
            {
                var validationResult = ValidateDeleteLayerOperation(scope.Stackup, layerId);
                if (validationResult != null)
                {
                    throw new Exception(validationResult);
                }
                if (DeleteLayerOperation(scope.StackupDataModel, layerId, ignoreShared))
                {
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Collects the stack's shared electrical layers in stack order and reports whether the
        /// given layer is the first or the last of them. Example: with shared electrical layers L1,
        /// L4 and L7, L1 and L7 are outer and L4 is not. A stack with a single shared electrical
        /// layer makes that layer both first and last.
        /// </summary>
        private bool IsOuterSharedElectricalLayerInCurrentStack(ILayerStack layerStack, ILayer layer)
        {
            var layers = layerStack.Layers.Where(
                            x =>
                                x.IsShared &&
                                x.TypeId.IsElectricalLayerTypeId()).ToList();

            if (layers?.FirstOrDefault()?.LayerId == layer.LayerId)
            {
                return true;
            }

            if (layers?.LastOrDefault()?.LayerId == layer.LayerId)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Counts the stacks whose layer dictionary contains the layer's Guid, ignoring the StackId
        /// part of the LayerId. The layer counts as shared by several stacks only when two or more
        /// stacks contain it.
        /// </summary>
        private bool IsUsedInSeveralStacks(LayerId layerId)
        {
            return Document.Stackup.Stacks.Count(
                    x => x.Layers.Dictionary.ContainsKey(layerId.Id)) > 1;
        }
        #endregion
        #endregion
        #region ValidateInsertDefaultLayerOperation
        /// <summary>
        /// Returns null when the insert is allowed, otherwise a message. It checks, in order, that
        /// the stack exists, that the reference layer is in that stack, that the type is known and
        /// allowed in the stack, and then applies the solder mask and plating position rules below.
        /// </summary>
        protected string ValidateInsertDefaultLayerOperation(IStackup stackup, string name, Guid layerTypeId, Guid stackId,
            Guid? refLayerId, bool insertBefore)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (layerStack == null)
            {
                return $"Stack not found: {stackId}";
            }
            if (refLayerId != null && !layerStack.Layers.ContainsKey(refLayerId.Value))
            {
                return $"Reference layer not found: {refLayerId.Value}";
            }
            var layerType = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            if (layerType == null)
            {
                return $"Layer type not found: {layerTypeId}";
            }
            // IsOfType accepts the allowed types and any type derived from them, so a subtype of
            // an allowed type passes.
            if (!layerStack.LayerStackInfo.GetAvailableLayerTypesForStack().Any(t => layerType.IsOfType(t.Id)))
            {
                return $"Layer of type {layerType} is not allowed for specified stack";
            }
            if(refLayerId != null && layerType.IsSolderMask())
            {
                // Solder mask cannot be inserted before Top Overlay or after Bottom Overlay
                var refLayer = layerStack.Layers.FirstOrDefault(x => x.Id == refLayerId);
                // If the reference layer is not an overlay, there is no solder mask restriction
                // and validation ends here with null.
                if (refLayer == null || !refLayer.IsOverlay())
                {
                    return null;
                }
                if (layerStack.LayerStackInfo.TopOverlayLayer == refLayer && insertBefore)
                {
                    return $"Layer of type {layerType} can't be inserted before Top Overlay";
                }

                if (layerStack.LayerStackInfo.BotOverlayLayer == refLayer && !insertBefore)
                {
                    return $"Layer of type {layerType} can't be inserted after Bottom Overlay";
                }
            }
            // Plating is allowed only next to an outer electric layer: before the top one or after
            // the bottom one. When top and bottom are the same layer (a single electric layer),
            // either side is accepted. Example: reference is the bottom electric layer,
            // insertBefore is true, and the stack has two electric layers, so the insert is
            // rejected.
            if (layerType.IsPlating())
            {
                if (refLayerId == null)
                {
                    return $"Layer of type {layerType} can be inserted only before Top layer or after Bottom Layer";
                }
                // GetByKey is reached only after the reference id has been confirmed to be in this
                // stack.
                var refLayer = layerStack.Layers.Dictionary.GetByKey(refLayerId.Value);
                if (refLayer != layerStack.LayerStackInfo.TopElectricLayer && refLayer != layerStack.LayerStackInfo.BotElectricLayer)
                {
                    return $"Layer of type {layerType} can be inserted only before Top layer or after Bottom Layer";
                }
                if (insertBefore && refLayer == layerStack.LayerStackInfo.BotElectricLayer && layerStack.LayerStackInfo.BotElectricLayer != layerStack.LayerStackInfo.TopElectricLayer)
                {
                    return $"Layer of type {layerType} can be inserted only after Bottom Layer";
                }
                if (!insertBefore && refLayer == layerStack.LayerStackInfo.TopElectricLayer && layerStack.LayerStackInfo.BotElectricLayer != layerStack.LayerStackInfo.TopElectricLayer)
                {
                    return $"Layer of type {layerType} can be inserted only before Top layer";
                }
            }
            return null;
        }
        #endregion
        #region InsertDefaultLayerOperation
        /// <summary>
        /// Inserts a default layer and, if ShouldIsolateLayer accepts it, surrounds it with
        /// dielectric through EnsureLayerIsolatedImpl. That method inserts its dielectric through
        /// this same method, so the recursion stops once the inserted layer is not one that
        /// ShouldIsolateLayer accepts.
        /// </summary>
        protected virtual ILayer InsertDefaultLayerOperation(StackupDataModel stackupDataModel, string name,
            Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            var layer = InsertDefaultLayerImpl(stackupDataModel, name, layerTypeId, stackId, refLayerId, insertBefore);
            if (layer != null && ShouldIsolateLayer(layer))
            {
                EnsureLayerIsolatedImpl(stackupDataModel, layer);
            }
            return layer;
        }
        /// <summary>
        /// In the base editor, electric layers are isolated. This predicate also decides which
        /// neighbours EnsureLayerIsolatedImpl treats as the layers to separate from.
        /// </summary>
        protected virtual bool ShouldIsolateLayer(ILayer layer)
        {
            return layer.IsElectric();
        }
        #endregion

        #region ValidateInsertLayerOperation
        /// <summary>
        /// Same checks as the default insert, plus the caller's layer id: it must not be Guid.Empty
        /// and must not already exist in the target stack. Ids in other stacks are not checked.
        /// </summary>
        protected string ValidateInsertLayerOperation(IStackup stackup, ILayerData layerData, Guid stackId, Guid? refLayerId,
            bool insertBefore)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (layerStack == null)
            {
                return $"Stack not found: {stackId}";
            }
            if (refLayerId != null && !layerStack.Layers.ContainsKey(refLayerId.Value))
            {
                return $"Reference layer not found: {refLayerId.Value}";
            }
            var layerType = Document.LayerSchema.GetTypeMetadata(layerData.TypeId);
            if (layerType == null)
            {
                return $"Layer type not found: {layerData.TypeId}";
            }
            if (!layerStack.LayerStackInfo.GetAvailableLayerTypesForStack().Any(t => layerType.IsOfType(t.Id)))
            {
                return $"Layer of type {layerType} is not allowed for specified stack";
            }
            if(layerData.Id == Guid.Empty)
            {
                return $"Layer id can not be empty";
            }
            if (layerStack.Layers.ContainsKey(layerData.Id))
            {
                return $"Duplicate layer id: {layerData.Id}";
            }
            return null;
        }
        #endregion
        #region InsertLayerOperation
        /// <summary>
        /// Inserts a default layer of layerData's type, then overwrites it with layerData through
        /// UpdateLayerImpl, and only then isolates it. Isolation therefore sees the final type and
        /// properties.
        /// </summary>
        protected virtual ILayer InsertLayerOperation(StackupDataModel stackupDataModel, ILayerData layerData, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            var layer = InsertDefaultLayerImpl(stackupDataModel, layerData.Name, layerData.TypeId, stackId, refLayerId, insertBefore);
            UpdateLayerImpl(stackupDataModel, layer.LayerId, layerData);
            if (layer != null && ShouldIsolateLayer(layer))
            {
                EnsureLayerIsolatedImpl(stackupDataModel, layer);
            }
            return layer;
        }
        #endregion

        #region ValidateIntelliAddLayerOperation
        /// <summary>
        /// Beyond the usual stack, reference and type checks, the type must map to a placement
        /// handler. Types matching no category give "Operation is not supported".
        /// </summary>
        protected string ValidateIntelliAddLayerOperation(IStackup stackup, Guid layerTypeId, Guid stackId, Guid? refLayerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (layerStack == null)
            {
                return $"Stack not found: {stackId}";
            }
            if (refLayerId != null && !layerStack.Layers.ContainsKey(refLayerId.Value))
            {
                return $"Reference layer not found: {refLayerId.Value}";
            }
            var layerType = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            if (layerType == null)
            {
                return $"Layer type not found: {layerTypeId}";
            }
            if (!layerStack.LayerStackInfo.GetAvailableLayerTypesForStack().Any(t => layerType.IsOfType(t.Id)))
            {
                return $"Layer of type {layerType} is not allowed for specified stack";
            }
            if (SelectIntelliAddLayerHandler(stackup, layerType, stackId, refLayerId) == null)
            {
                return "Operation is not supported";
            }
            return null;
        }
        #endregion
        #region IntelliAddLayerOperation
        /// <summary>
        /// The handler is chosen again against the target model's stackup and called at once with
        /// the same arguments.
        /// </summary>
        protected virtual ILayer IntelliAddLayerOperation(StackupDataModel stackupDataModel, Guid layerTypeId, Guid stackId, Guid? refLayerId)
        {
            var layerType = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            return SelectIntelliAddLayerHandler(stackupDataModel.Stackup, layerType, stackId, refLayerId)(stackupDataModel, layerType, stackId, refLayerId);
        }
        /// <summary>
        /// The first matching predicate wins. Bikini coverlay is checked before overlay, and
        /// surface finish before electric, so a type matching several predicates uses the earliest
        /// handler. A null return marks the type as unsupported.
        /// </summary>
        protected virtual Func<StackupDataModel, ITypeMetadata, Guid, Guid?, ILayer> SelectIntelliAddLayerHandler(IStackup stackup, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            if (layerType.IsBikiniCoverlay())
            {
                return IntelliAddBikiniLayerImpl;
            }

            if (layerType.IsOverlay())
            {
                return IntelliAddOverlayLayerImpl;
            }

            if (layerType.IsSolderMask())
            {
                return IntelliAddSolderMaskLayerImpl;
            }

            if (layerType.IsSurfaceFinish())
            {
                return IntelliAddConductivePlatingLayerImpl;
            }

            if (layerType.IsElectric())
            {
                return IntelliAddConductiveLayerImpl;
            }
            if (layerType.IsIsolationCore())
            {
                return IntelliAddCoreLayerImpl;
            }
            if (layerType.IsIsolationPrepreg())
            {
                return IntelliAddPrepregLayerImpl;
            }
            return null;
        }
        #endregion

        #region ValidateMoveLayerOperation
        /// <summary>
        /// Checks only existence: the stack from layerId, the layer in it, and the reference layer
        /// in the same stack. Position rules are left to the move and the later transformation
        /// check.
        /// </summary>
        protected string ValidateMoveLayerOperation(IStackup stackup, LayerId layerId, Guid refLayerId, bool insertBefore)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerId.Id) == null)
            {
                return $"ILayer not found: {layerId}";
            }
            if (!layerStack.Layers.ContainsKey(refLayerId))
            {
                return $"Reference layer not found: {refLayerId}";
            }
            return null;
        }
        #endregion
        #region MoveLayerOperation
        /// <summary>
        /// Returns the data model's own success flag for the move.
        /// </summary>
        protected virtual bool MoveLayerOperation(StackupDataModel stackupDataModel, LayerId layerId, Guid refLayerId, bool insertBefore)
        {
            return MoveLayerImpl(stackupDataModel, layerId, refLayerId, insertBefore);
        }
        #endregion

        #region ValidateMoveLayerOnePositionUpOperation
        /// <summary>
        /// Besides checking that the stack and the layer exist, validation requires the handler
        /// selector it consults to return a handler.
        /// </summary>
        protected string ValidateMoveLayerOnePositionUpOperation(IStackup stackup, LayerId layerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerId.Id) == null)
            {
                return $"ILayer not found: {layerId}";
            }
            if (SelectIntelliMoveLayerUpHandler(stackup, layerId) == null)
            {
                return "Operation is not supported";
            }
            return null;
        }
        #endregion
        #region MoveLayerOnePositionUpOperation
        /// <summary>
        /// Resolves the handler for each call and invokes it. The base selector returns the plain
        /// swap with the layer above.
        /// </summary>
        protected virtual bool MoveLayerOnePositionUpOperation(StackupDataModel stackupDataModel, LayerId layerId)
        {
            return SelectMoveLayerOnePositionUpHandler(stackupDataModel.Stackup, layerId)(stackupDataModel, layerId);
        }
        protected virtual Func<StackupDataModel, LayerId, bool> SelectMoveLayerOnePositionUpHandler(IStackup stackup, LayerId layerId)
        {
            return GenericMoveLayerOnePositionUpImpl;
        }
        #endregion

        #region ValidateMoveLayerOnePositionDownOperation
        /// <summary>
        /// Existence checks for the layer and its stack, followed by the handler check used by this
        /// validator.
        /// </summary>
        protected string ValidateMoveLayerOnePositionDownOperation(IStackup stackup, LayerId layerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerId.Id) == null)
            {
                return $"ILayer not found: {layerId}";
            }
            if (SelectIntelliMoveLayerDownHandler(stackup, layerId) == null)
            {
                return "Operation is not supported";
            }
            return null;
        }
        #endregion
        #region MoveLayerOnePositionDownOperation
        /// <summary>
        /// Resolves the handler for each call and invokes it. The base selector returns the plain
        /// swap with the layer below.
        /// </summary>
        protected virtual bool MoveLayerOnePositionDownOperation(StackupDataModel stackupDataModel, LayerId layerId)
        {
            return SelectMoveLayerOnePositionDownHandler(stackupDataModel.Stackup, layerId)(stackupDataModel, layerId);
        }
        protected virtual Func<StackupDataModel, LayerId, bool> SelectMoveLayerOnePositionDownHandler(IStackup stackup, LayerId layerId)
        {
            return GenericMoveLayerOnePositionDownImpl;
        }
        #endregion

        #region ValidateIntelliMoveLayerUpOperation
        /// <summary>
        /// Existence checks, plus a non-null handler from SelectIntelliMoveLayerUpHandler.
        /// </summary>
        protected string ValidateIntelliMoveLayerUpOperation(IStackup stackup, LayerId layerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerId.Id) == null)
            {
                return $"ILayer not found: {layerId}";
            }
            if (SelectIntelliMoveLayerUpHandler(stackup, layerId) == null)
            {
                return "Operation is not supported";
            }
            return null;
        }
        #endregion
        #region IntelliMoveLayerUpOperation
        /// <summary>
        /// Runs the selected intelli-move handler. It returns true only when the handler left the
        /// stackup in an arrangement that passed its own validity check.
        /// </summary>
        protected virtual bool IntelliMoveLayerUpOperation(StackupDataModel stackupDataModel, LayerId layerId)
        {
            return SelectIntelliMoveLayerUpHandler(stackupDataModel.Stackup, layerId)(stackupDataModel, layerId);
        }
        protected virtual Func<StackupDataModel, LayerId, bool> SelectIntelliMoveLayerUpHandler(IStackup stackup, LayerId layerId)
        {
            return GenericIntelliMoveLayerUpImpl;
        }
        #endregion

        #region ValidateIntelliMoveLayerDownOperation
        /// <summary>
        /// Existence checks, plus a non-null handler from SelectIntelliMoveLayerDownHandler.
        /// </summary>
        protected string ValidateIntelliMoveLayerDownOperation(IStackup stackup, LayerId layerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerId.Id) == null)
            {
                return $"ILayer not found: {layerId}";
            }
            if (SelectIntelliMoveLayerDownHandler(stackup, layerId) == null)
            {
                return "Operation is not supported";
            }
            return null;
        }
        #endregion
        #region IntelliMoveLayerDownOperation
        /// <summary>
        /// Runs the selected downward intelli-move handler on the given model.
        /// </summary>
        protected virtual bool IntelliMoveLayerDownOperation(StackupDataModel stackupDataModel, LayerId layerId)
        {
            return SelectIntelliMoveLayerDownHandler(stackupDataModel.Stackup, layerId)(stackupDataModel, layerId);
        }
        protected virtual Func<StackupDataModel, LayerId, bool> SelectIntelliMoveLayerDownHandler(IStackup stackup, LayerId layerId)
        {
            return GenericIntelliMoveLayerDownImpl;
        }
        #endregion

        #region CanEditPropertyImpl
        /// <summary>
        /// Hook for derived editors. The base version allows any non-read-only property that the
        /// layer type declares.
        /// </summary>
        protected virtual bool CanEditPropertyImpl(IStackup stackup, ILayer layer, IPropertyMetadata property)
        {
            return true;
        }
        #endregion

        #region ValidateUpdateLayerOperation
        /// <summary>
        /// Checks that the target layer exists in the given stack and that the new type is allowed
        /// there. Whether the type fits the layer's exact position is checked later in
        /// UpdateLayerImpl, which then skips the data rather than failing.
        /// </summary>
        protected virtual string ValidateUpdateLayerOperation(IStackup stackup, ILayerData layerData, Guid stackId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (layerStack == null)
            {
                return $"Stack not found: {stackId}";
            }
            if (layerStack.Layers.Dictionary.GetOrDefault(layerData.Id) == null)
            {
                return $"ILayer not found: {layerData.Id}";
            }
            var newLayerType = Document.LayerSchema.GetTypeMetadata(layerData.TypeId);
            if (newLayerType == null)
            {
                return $"Layer type not found: {layerData.TypeId}";
            }
            if (!layerStack.LayerStackInfo.GetAvailableLayerTypesForStack().Any(t => newLayerType.IsOfType(t.Id)))
            {
                return $"Layer of type {newLayerType} is not allowed for specified stack";
            }
            return null;
        }
        #endregion
        #region UpdateLayerOperation
        /// <summary>
        /// Always reports success, so UpdateLayer completes its scope whenever UpdateLayerImpl does
        /// not throw.
        /// </summary>
        protected virtual bool UpdateLayerOperation(StackupDataModel stackupDataModel, ILayerData layerData, Guid stackId, EditorSettings settings)
        {
            UpdateLayerImpl(stackupDataModel, new LayerId(layerData.Id, stackId), layerData, settings);
            return true;
        }
        #endregion

        #region ValidateDeleteLayerOperation
        /// <summary>
        /// Returns a message for a missing stack or layer, or when IsLayerNotRemovable refuses. The
        /// base version of that hook refuses nothing.
        /// </summary>
        protected string ValidateDeleteLayerOperation(IStackup stackup, LayerId layerId)
        {
            var layerStack = stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId);
            if (layerStack == null)
            {
                return $"Stack not found: {layerId.StackId}";
            }
            var layer = layerStack.Layers.Dictionary.GetOrDefault(layerId.Id);
            if (layer == null)
            {
                return $"ILayer not found: {layerId.Id}";
            }

            if (IsLayerNotRemovable(layerStack.LayerStackInfo, layer))
            {
                return $"ILayer is not removable: {layer}";
            }
            return null;
        }
        #endregion
        #region DeleteLayerOperation
        /// <summary>
        /// Always reports success once the delete call returns, so the caller completes its scope
        /// unless an exception was thrown.
        /// </summary>
        protected bool DeleteLayerOperation(StackupDataModel stackupDataModel, LayerId layerId, bool ignoreShared)
        {
            DeleteLayerImpl(stackupDataModel, layerId, ignoreShared);
            return true;
        }
        #endregion

        #region InsertDefaultLayerImpl
        /// <summary>
        /// Creates the layer through the data model, asks StackupInfoService for default data
        /// computed against the stackup that already holds the new layer, and writes that data in
        /// its own update scope. The scope is closed before OnLayerInserted runs the template sync.
        /// </summary>
        protected virtual ILayer InsertDefaultLayerImpl(StackupDataModel stackupDataModel, string name, Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            IStackup stackup = stackupDataModel.Stackup;
            var layer = stackupDataModel.InsertLayer(stackId, null, layerTypeId, refLayerId, insertBefore);
     
            var layerData = StackupInfoService.GetDefaultLayerData(stackup, layer.LayerId);
            using (var updateLayerScope = stackupDataModel.NewUpdateLayerScope())
            {
                stackupDataModel.UpdateLayer(updateLayerScope, layer.LayerId, layerData);
            }
            OnLayerInserted(stackupDataModel, layer.LayerId);

            return layer;
        }
        /// <summary>
        /// Tries inserting before the reference first, then after. Both checks go through
        /// CanInsertDefaultLayer, which simulates on a clone of the document's stackup, while the
        /// insert itself goes into stackupDataModel. If neither side passes, it returns null. No
        /// isolation is added.
        /// </summary>
        protected virtual ILayer IntelliAddBikiniLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            if (CanInsertDefaultLayer(layerType.Id, stackId, refLayerId, true))
            {
                return InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refLayerId, true);
            }
            if (CanInsertDefaultLayer(layerType.Id, stackId, refLayerId, false))
            {
                return InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refLayerId, false);
            }
            return null;
        }
        /// <summary>
        /// Adds a top overlay, with no reference and before, if the stack lacks one, and a bottom
        /// overlay, with no reference and after, if that is missing. It returns the top layer when
        /// one was created, otherwise the bottom one, and null when both already existed.
        /// </summary>
        protected virtual ILayer IntelliAddOverlayLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            var stackInfo = stackupDataModel.Stackup.GetLayerStackInfo(stackId);
            ILayer topResult = null;
            ILayer botResult = null;
            if (stackInfo.TopOverlayLayer == null)
            {
                topResult = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, null, true);
            }
            if (stackInfo.BotOverlayLayer == null)
            {
                botResult = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, null, false);
            }
            return topResult ?? botResult;
        }
        /// <summary>
        /// Adds each missing solder mask. The top mask goes before the first main layer, or before
        /// a surface finish directly above it. Without main layers, it goes after the last top
        /// outer layer, or with no reference if there are none. The bottom side mirrors this.
        /// Example: top [Overlay, Finish, Copper] gives [Overlay, Mask, Finish, Copper].
        /// </summary>
        protected virtual ILayer IntelliAddSolderMaskLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            var stackInfo = stackupDataModel.Stackup.GetLayerStackInfo(stackId);
            ILayer topResult = null;
            ILayer botResult = null;
            if (stackInfo.TopSolderMaskLayer == null)
            {
                // try find TopFinish layer for inserting mask after
                var refTopLayer = stackInfo.FirstMainLayer;
                bool refLayerInsertedBeforeMask = true;
                if (refTopLayer != null)
                {
                    var layerAboveRefTop = refTopLayer.GetLayerAbove(false);
                    if (layerAboveRefTop != null && layerAboveRefTop.IsSurfaceFinish())
                    {
                        refTopLayer = layerAboveRefTop;
                    }
                }
                else if(stackInfo.TopOuterLayers.Count > 0)
                {
                    refTopLayer = stackInfo.TopOuterLayers.LastOrDefault();
                    refLayerInsertedBeforeMask = false;
                }
                // refTopLayer may still be null here, in which case the data model places the mask
                // without a reference, before anything else.
                topResult = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refTopLayer?.Id, refLayerInsertedBeforeMask);
            }
            if (stackInfo.BotSolderMaskLayer == null)
            {
                // try find BotFinish layer for inserting mask after
                var refBotLayer = stackInfo.LastMainLayer;
                bool refLayerInsertedBeforeMask = false;
                if (refBotLayer != null)
                {
                    var layerBelowRefBot = refBotLayer.GetLayerBelow(false);
                    if (layerBelowRefBot != null && layerBelowRefBot.IsSurfaceFinish())
                    {
                        refBotLayer = layerBelowRefBot;
                    }
                }
                else if (stackInfo.BotOuterLayers.Count > 0)
                {
                    refBotLayer = stackInfo.BotOuterLayers.FirstOrDefault();
                    refLayerInsertedBeforeMask = true;
                }
                botResult = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refBotLayer?.Id, refLayerInsertedBeforeMask);
            }
            return topResult ?? botResult;
        }
        /// <summary>
        /// Adds a surface finish. If neither outer electric layer already carries one, a finish
        /// goes above the top and below the bottom electric layer. Otherwise a finish is added only
        /// next to an electric reference layer, on the side facing a core, or else by the side of
        /// the stack midpoint. The priority of the returned layer is top, then bottom, then the
        /// inner insert.
        /// </summary>
        protected virtual ILayer IntelliAddConductivePlatingLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            ILayer topPlatingLayer = null;
            ILayer botPlatingLayer = null;
            ILayer insertedPlatingLayer = null;

            ILayer topOuterPlatingLayerOnMask =
                stackInfo.TopElectricLayer?.GetLayerAbove(false);

            // A finish counts as present only when it sits immediately above the top electric
            // layer. Any other layer there leaves this null.
            ILayer topOuterPlatingLayer =
                topOuterPlatingLayerOnMask != null && topOuterPlatingLayerOnMask.IsSurfaceFinish() ? topOuterPlatingLayerOnMask : null;

            ILayer botOuterPlatingLayerOnMask =
                stackInfo.BotElectricLayer?.GetLayerBelow(false);

            ILayer botOuterPlatingLayer =
                 botOuterPlatingLayerOnMask != null && botOuterPlatingLayerOnMask.IsSurfaceFinish() ? botOuterPlatingLayerOnMask : null;
            if (botOuterPlatingLayer == null && topOuterPlatingLayer == null)
            {
                if (stackInfo.TopElectricLayer != null)
                {
                    topPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, stackInfo.TopElectricLayer.Id, true);
                }
                if (stackInfo.BotElectricLayer != null)
                {
                    botPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, stackInfo.BotElectricLayer.Id, false);
                }
            }
            else
            {
                if (refLayerId != null)
                {
                    var refLayer = stackup.GetLayer(new LayerId(refLayerId.Value, stackId));
                    // A reference that is not electric gives no insert, and the method returns
                    // null in this branch.
                    if (refLayer.IsElectric())
                    {
                        var layerAbove = refLayer.GetLayerAbove(false);
                        var layerBelow = refLayer.GetLayerBelow(false);
                        if (layerAbove != null && layerAbove.IsIsolationCore())
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                        }
                        else if (layerBelow != null && layerBelow.IsIsolationCore())
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                        }
                        else
                        {
                            // Without a neighbouring core, the side follows the master index.
                            // Example: MasterStackMidIndex 5 and reference index 3 insert before
                            // (above) the reference, while index 7 inserts after it.
                            var layerIndex = stackInfo.GetMasterLayerIndex(refLayerId.Value);
                            if (layerIndex <= stackInfo.MasterStackMidIndex)
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                            }
                            else
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                            }
                        }
                    }
                }
            }
            return topPlatingLayer ?? botPlatingLayer ?? insertedPlatingLayer;
        }
        /// <summary>
        /// Adds a conductive layer. The first priority is a missing top electric layer, then a
        /// missing bottom one. Otherwise the placement follows the reference layer: outer layers
        /// map to the nearest outer electric layer, the new layer goes inward from an outer
        /// electric layer, and inner layers choose the side by their neighbours or by the midpoint.
        /// Every layer produced is then passed to isolation.
        /// </summary>
        protected virtual ILayer IntelliAddConductiveLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            ILayer topPlatingLayer = null;
            ILayer botPlatingLayer = null;
            ILayer insertedPlatingLayer = null;
            if (stackInfo.TopElectricLayer == null)
            {
                if (stackInfo.FirstMainLayer != null)
                {
                    // With no top electric layer, the new layer goes above the first main layer.
                    // Without main layers, it goes after the last top outer layer, or with no
                    // reference at all.
                    topPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, stackInfo.FirstMainLayer.Id, true);
                }
                else
                {
                    var refTopLayer = stackInfo.TopOuterLayers.LastOrDefault();
                    if (refTopLayer != null)
                    {
                        topPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refTopLayer.Id, false);
                    }
                    else
                    {
                        topPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, null, true);
                    }
                }
            }
            else if (stackInfo.BotElectricLayer == null)
            {
                if (stackInfo.LastMainLayer != null)
                {
                    botPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, stackInfo.LastMainLayer.Id, false);
                }
                else
                {
                    var refBotLayer = stackInfo.BotOuterLayers.FirstOrDefault();
                    if (refBotLayer != null)
                    {
                        botPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refBotLayer.Id, true);
                    }
                    else
                    {
                        botPlatingLayer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, null, false);
                    }
                }
            }
            else if (refLayerId != null)
            {
                var refLayer = stackup.GetLayer(new LayerId(refLayerId.Value, stackId));
                // A reference among the outer layers (mask, overlay and similar) is redirected to
                // the outer electric layer on that side, so the new copper lands inside the outer
                // layers.
                if (stackInfo.TopOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.TopElectricLayer;
                }
                else if (stackInfo.BotOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.BotElectricLayer;
                }
                if (refLayer != null)
                {
                    if (refLayer.IsElectric())
                    {
                        if (refLayer == stackInfo.TopElectricLayer)
                        {
                            // Next to the top electric layer the new layer goes after it, and next
                            // to the bottom one before it, which in both cases is toward the
                            // inside of the stack.
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                        }
                        else if (refLayer == stackInfo.BotElectricLayer)
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                        }
                        else
                        {
                            var layerAbove = refLayer.GetLayerAbove(false);
                            var layerBelow = refLayer.GetLayerBelow(false);
                            // Example: inner copper with prepreg above and a core below puts the
                            // new copper above the reference, on the prepreg side. The mirrored
                            // case puts it below.
                            if (layerAbove != null && layerBelow != null && !layerAbove.IsIsolationCore() && layerBelow.IsIsolationCore())
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                            }
                            else if (layerAbove != null && layerBelow != null && layerAbove.IsIsolationCore() && !layerBelow.IsIsolationCore())
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                            }
                            else
                            {
                                var layerIndex = stackInfo.GetMasterLayerIndex(refLayerId.Value);
                                if (layerIndex <= stackInfo.MasterStackMidIndex)
                                {
                                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                                }
                                else
                                {
                                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                                }
                            }
                        }
                    }
                    else if (refLayer.IsIsolation())
                    {

                        var layerAbove = refLayer.GetLayerAbove(false);
                        var layerBelow = refLayer.GetLayerBelow(false);
                        // For an isolation reference, the new copper goes on the side away from
                        // the existing copper. Example: no copper above and copper below inserts
                        // above the isolation layer.
                        if (layerAbove != null && layerBelow != null && !layerAbove.IsElectric() && layerBelow.IsElectric())
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                        }
                        else if (layerAbove != null && layerBelow != null && layerAbove.IsElectric() && !layerBelow.IsElectric())
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                        }
                        else
                        {
                            var layerIndex = stackInfo.GetMasterLayerIndex(refLayerId.Value);
                            if (layerIndex <= stackInfo.MasterStackMidIndex)
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                            }
                            else
                            {
                                insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                            }
                        }
                    }
                }
            }
            // Layers from InsertDefaultLayerOperation were already isolated there.
            // EnsureLayerIsolatedImpl inserts only where no isolation lies between neighbours, so
            // running it again adds dielectric only where it is still missing.
            if (topPlatingLayer != null && ShouldIsolateLayer(topPlatingLayer))
            {
                EnsureLayerIsolatedImpl(stackupDataModel, topPlatingLayer);
            }
            if (botPlatingLayer != null && ShouldIsolateLayer(botPlatingLayer))
            {
                EnsureLayerIsolatedImpl(stackupDataModel, botPlatingLayer);
            }
            if (insertedPlatingLayer != null && ShouldIsolateLayer(insertedPlatingLayer))
            {
                EnsureLayerIsolatedImpl(stackupDataModel, insertedPlatingLayer);
            }
            return topPlatingLayer ?? botPlatingLayer ?? insertedPlatingLayer;
        }
        /// <summary>
        /// Adds a prepreg next to a reference layer and returns null without one. Outer references
        /// map to the outer electric layer, and the new prepreg goes inward from the outer copper.
        /// Next to inner copper it goes on the non-core side. Next to a core it goes toward a
        /// non-electric neighbour. Next to a prepreg it goes away from the copper. Otherwise the
        /// midpoint decides.
        /// </summary>
        protected virtual ILayer IntelliAddPrepregLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            ILayer insertedPlatingLayer = null;
            ILayer refLayer = refLayerId != null ? stackInfo.Layers.Where(l => l.Id == refLayerId.Value).FirstOrDefault() : null;
            if (refLayer != null)
            {
                if (stackInfo.TopOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.TopElectricLayer;
                }
                else if (stackInfo.BotOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.BotElectricLayer;
                }
                var stack = stackup.Stacks.GetByKey(stackId);
                // Neighbours and the midpoint comparison here use the index in stack.Layers, not
                // GetMasterLayerIndex as the other handlers do.
                var indexOfRefLayer = stack.Layers.IndexByKey(refLayer.Id);
                var layerAbove = indexOfRefLayer > 0 ? stack.Layers[indexOfRefLayer - 1] : null;
                var layerBelow = indexOfRefLayer < stack.Layers.Count - 1 ? stack.Layers[indexOfRefLayer + 1] : null;

 
                if (refLayer == stackInfo.TopElectricLayer)
                {
                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                }
                else if (refLayer == stackInfo.BotElectricLayer)
                {
                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                }
                else if (refLayer.IsElectric())
                {
                    if (layerAbove != null && layerBelow != null && !layerAbove.IsIsolationCore() && layerBelow.IsIsolationCore())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                    }
                    else if (layerAbove != null && layerBelow != null && layerAbove.IsIsolationCore() && !layerBelow.IsIsolationCore())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                    }
                    else
                    {
                        if (indexOfRefLayer <= stackInfo.MasterStackMidIndex)
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                        }
                        else
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                        }
                    }
                }
                else if (refLayer.IsIsolationCore())
                {

                    // A core with copper on both sides gives no insert, because neither branch
                    // matches, and the method returns null.
                    if(layerAbove != null && !layerAbove.IsElectric())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                    }
                    else if (layerBelow != null && !layerBelow.IsElectric())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                    }
                }
                else if (refLayer.IsIsolationPrepreg())
                {
                    if (layerAbove != null && layerBelow != null && !layerAbove.IsElectric() && layerBelow.IsElectric())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                    }
                    else if (layerAbove != null && layerBelow != null && layerAbove.IsElectric() && !layerBelow.IsElectric())
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                    }
                    else
                    {
                        if (indexOfRefLayer <= stackInfo.MasterStackMidIndex)
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                        }
                        else
                        {
                            insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                        }
                    }
                }
            }

            return insertedPlatingLayer;
        }
        /// <summary>
        /// Adds a core next to a reference layer and returns null without one. After the
        /// outer-layer mapping, the core goes inside the top or bottom electric layer. In every
        /// other case the side is decided only by the master index relative to MasterStackMidIndex.
        /// </summary>
        protected virtual ILayer IntelliAddCoreLayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            ILayer insertedPlatingLayer = null;
            ILayer refLayer = refLayerId != null ? stackInfo.Layers.Where(l => l.Id == refLayerId.Value).FirstOrDefault() : null;
            if (refLayer != null)
            {
                if (stackInfo.TopOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.TopElectricLayer;
                }
                else if (stackInfo.BotOuterLayers.Contains(refLayer))
                {
                    refLayer = stackInfo.BotElectricLayer;
                }
                var stack = stackup.Stacks.GetByKey(stackId);
                var layerIndex = stackInfo.GetMasterLayerIndex(refLayer.Id);
                if (refLayer == stackInfo.TopElectricLayer)
                {
                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                }
                else if (refLayer == stackInfo.BotElectricLayer)
                {
                    insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                }
                else
                {
                    if (layerIndex <= stackInfo.MasterStackMidIndex)
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, true);
                    }
                    else
                    {
                        insertedPlatingLayer = InsertDefaultLayerOperation(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
                    }
                }
            }

            return insertedPlatingLayer;
        }
        /// <summary>
        /// Looks for the nearest layer above that ShouldIsolateLayer accepts. If nothing between it
        /// and the target is isolation, a layer of the default isolation type is inserted directly
        /// above the target. The same is done below. Example: [Cu1, Cu2] with nothing between them
        /// becomes [Cu1, Dielectric, Cu2].
        /// </summary>
        protected virtual void EnsureLayerIsolatedImpl(StackupDataModel stackupDataModel, ILayer layerToIsolate)
        {
            IStackup stackup = stackupDataModel.Stackup;
            var siblersWithTargetLayerInclude = layerToIsolate.LayerId.StackId;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(siblersWithTargetLayerInclude);
            var defaultIsolationLayerTypeId = StackupInfoService.GetDefaultIsolationLayerTypeId();

            // A null result means no such layer exists on that side, for example at the top of the
            // stack, and that side is left unchanged.
            var nearestElectricLayer = layerToIsolate.GetLayerAbove(false, l => ShouldIsolateLayer(l));
            if (nearestElectricLayer != null &&
                !stackInfo.GetLayersBetween(nearestElectricLayer.Id, layerToIsolate.Id, true).Any(l => l.IsIsolation()))
            {
                InsertDefaultLayerOperation(stackupDataModel, null, defaultIsolationLayerTypeId, siblersWithTargetLayerInclude, layerToIsolate.Id, true);
            }
            nearestElectricLayer = layerToIsolate.GetLayerBelow(false, l => ShouldIsolateLayer(l));
            if (nearestElectricLayer != null &&
                !stackInfo.GetLayersBetween(nearestElectricLayer.Id, layerToIsolate.Id, true).Any(l => l.IsIsolation()))
            {
                InsertDefaultLayerOperation(stackupDataModel, null, defaultIsolationLayerTypeId, siblersWithTargetLayerInclude, layerToIsolate.Id, false);
            }
        }
        #endregion
        #region MoveLayerImpl
        /// <summary>
        /// Thin virtual wrapper so derived editors can change how every move in this class is
        /// carried out, including the moves made inside the intelli handlers.
        /// </summary>
        protected virtual bool MoveLayerImpl(StackupDataModel stackupDataModel, LayerId layerId, Guid refLayerId, bool insertBefore)
        {
            return stackupDataModel.MoveLayer(layerId.StackId, layerId.Id, refLayerId, insertBefore);
        }
        /// <summary>
        /// Returns false when the layer is already at the top. Otherwise it moves the layer before
        /// the layer directly above it, swapping the two. Example: [A, B, C] moving C gives [A, C,
        /// B].
        /// </summary>
        protected virtual bool GenericMoveLayerOnePositionUpImpl(StackupDataModel stackupDataModel, LayerId layerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayer layer = stackup.GetLayer(layerId);
            ILayer layerAbove = layer.GetLayerAbove(false);
            if (layerAbove == null)
            {
                return false;
            }
            return stackupDataModel.MoveLayer(layerId.StackId, layerId.Id, layerAbove.Id, true);
        }
        /// <summary>
        /// Mirror of the upward swap: false at the bottom, otherwise the layer moves after the
        /// layer directly below it.
        /// </summary>
        protected virtual bool GenericMoveLayerOnePositionDownImpl(StackupDataModel stackupDataModel, LayerId layerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            ILayer layer = stackup.GetLayer(layerId);
            ILayer layerBelow = layer.GetLayerBelow(false);
            if (layerBelow == null)
            {
                return false;
            }
            return stackupDataModel.MoveLayer(layerId.StackId, layerId.Id, layerBelow.Id, false);
        }
        /// <summary>
        /// Tries to move the layer one step up and keeps the result only when
        /// IsStackupTransformationValid accepts the whole stackup. If the plain move is rejected,
        /// it is undone, and non-finish layers then try swapping with the nearest layer above in
        /// the same "Compatibility" group. Surface finishes stay on the outside and move together
        /// with the copper orientation. It returns true only when a tried arrangement is accepted.
        /// </summary>
        protected virtual bool GenericIntelliMoveLayerUpImpl(StackupDataModel stackupDataModel, LayerId layerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            Guid stackId = layerId.StackId;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            // Snapshot of all stacks before any move, so each attempt is judged against the
            // original state and not against an earlier attempt.
            IReadOnlyHashedCollection<Guid, ILayerStackInfo> stackInfosBefore = stackup.GetLayerStackInfos();
            ILayer layer = stackup.GetLayer(layerId);
            Layer propLayer = layer as Layer;
            // -1 when the layer is not in stackInfo.Layers. That case is still allowed into the
            // plain-move attempt below.
            int indexOfAnchorLayer = stackInfo.Layers.FirstIndexWhere(l => l.Id == layerId.Id);
            ILayer oldLayerAbove = layer.GetLayerAbove(false);

            if (oldLayerAbove == null)
            {
                return false;
            }

            if (layer.IsSurfaceFinish())
            {
                // A finish directly below the bottom electric layer cannot move above it, so the
                // finish stays on the outside.
                if (stackInfo.BotElectricLayer == oldLayerAbove)
                {
                    // Surface finish only moves to inside positions.
                    return false;
                }
                var layerBelow = layer.GetLayerBelow(false);
                if (layerBelow != null && layerBelow.IsElectric() && layerBelow is Layer)
                {
                    var layerBelowPropertyCollection = layerBelow as Layer;
                    // A finish sitting directly above copper whose orientation is TopComponentSide
                    // does not move up either.
                    if (layerBelowPropertyCollection.Properties.ContainsKey("CopperOrientation") &&
                        layerBelowPropertyCollection?.GetCooperOrientation() ==
                        Melnotro.LayerStackManager.LayerSchema.CopperOrientation.TopComponentSide)
                    {
                        return false;
                    }
                }
            }

            int minElectrIndex = 0;
            int maxElectrIndex = stackInfo.Layers.Count - 1;
            // In a symmetric stack the allowed range is the anchor's own half, bounded by the
            // midpoint. Example: Count 11, mid 5 and anchor 3 give the range 0..5.
            if (stackInfo.IsSymmetric)
            {
                if (indexOfAnchorLayer < stackInfo.MasterStackMidIndex)
                {
                    maxElectrIndex = stackInfo.MasterStackMidIndex;
                }
                else
                {
                    minElectrIndex = stackInfo.MasterStackMidIndex;
                }
            }
           

            ILayer linkedSurfaceFinishLayer = null;
            if (layer.IsElectric())
            {
                // For a copper layer, the finish attached to it is looked up so it can be moved
                // along with the copper.
                linkedSurfaceFinishLayer = stackupDataModel.TryGetSurfaceFinishLayer(layerId.StackId, layerId.Id);
            }


            if ((indexOfAnchorLayer >= minElectrIndex && indexOfAnchorLayer <= maxElectrIndex) || indexOfAnchorLayer == -1)
            {
                // When a finish moves up past copper, that copper's orientation is set to
                // TopComponentSide first. The revert below sets it back to BotComponentSide.
                ILayer l3 = oldLayerAbove != null && oldLayerAbove.IsElectric() ? oldLayerAbove : null;
                if (l3 != null && layer.IsSurfaceFinish())
                {
                    stackupDataModel.UpdateLayerOrientation(stackInfo, l3.Id, Melnotro.LayerStackManager.LayerSchema.CopperOrientation.TopComponentSide);
                }

                // Copper whose finish sits on the top side (TopComponentSide) must jump over its
                // finish as well, so the target becomes the layer above the linked finish.
                if (linkedSurfaceFinishLayer != null && propLayer != null && propLayer.Properties.ContainsKey("CopperOrientation"))
                {
                    oldLayerAbove = propLayer.GetCooperOrientation() == Melnotro.LayerStackManager.LayerSchema.CopperOrientation.TopComponentSide
                        ? linkedSurfaceFinishLayer.GetLayerAbove(false)
                        : oldLayerAbove;
                }
                MoveLayerOperation(stackupDataModel, layerId, oldLayerAbove.Id, true);
                // Re-attaches the linked finish to the copper at its new position, on the side
                // that the copper's orientation selects.
                MoveLinkedLayerOperation(
                    stackupDataModel, 
                    layerId, 
                    linkedSurfaceFinishLayer, 
                    propLayer);

                if (IsStackupTransformationValid(stackInfosBefore, stackup.GetLayerStackInfos()))
                {
                    return true;
                }

                if (l3 != null && layer.IsSurfaceFinish())
                {
                    stackupDataModel.UpdateLayerOrientation(stackInfo, l3.Id, Melnotro.LayerStackManager.LayerSchema.CopperOrientation.BotComponentSide);
                }
                // Undo of the attempt: the layer goes back after the layer it was moved before,
                // and the finish is re-attached again.
                MoveLayerOperation(stackupDataModel, layerId, oldLayerAbove.Id, false);
                MoveLinkedLayerOperation(
                    stackupDataModel,
                    layerId,
                    linkedSurfaceFinishLayer,
                    propLayer);

            }

            if (layer.IsSurfaceFinish())
            {
                return false;
            }

            // Fallback for non-finish layers: the layer may swap with the nearest layer above it
            // in the same "Compatibility" group. The stack's mid layer is never used as a swap
            // partner. Without a group, the method returns false.
            var groupStartsWith = layer.GetFirstGroupStartsWith("Compatibility");
            if (string.IsNullOrEmpty(groupStartsWith))
            {
                return false;
            }
            ILayer layerToBeSwapped = layer.GetLayersAbove(false, l => l.BelongsToGroup(groupStartsWith) && l != stackInfo.MasterStackMidLayer).FirstOrDefault();
            if (layerToBeSwapped != null)
            {
                // Swap trace: [X, ..., P, L] becomes [L, X, ..., P] after the first move and [L,
                // ..., P, X] after the second, so L and X exchange places. P is the layer that was
                // directly above L.
                MoveLayerOperation(stackupDataModel, layerId, layerToBeSwapped.Id, true);
                MoveLayerOperation(stackupDataModel, layerToBeSwapped.LayerId, oldLayerAbove.Id, false);
                MoveLinkedLayerOperation(
                    stackupDataModel, 
                    layerId, 
                    linkedSurfaceFinishLayer, 
                    propLayer);
                if (IsStackupTransformationValid(stackInfosBefore, stackup.GetLayerStackInfos()))
                {
                    return true;
                }
                // Undo of the swap: X goes back after L, giving [L, X, ..., P], and L goes after
                // P, restoring [X, ..., P, L].
                MoveLayerOperation(stackupDataModel, layerToBeSwapped.LayerId, layerId.Id, false);
                MoveLayerOperation(stackupDataModel, layerId, oldLayerAbove.Id, false);
                MoveLinkedLayerOperation(
                    stackupDataModel, 
                    layerId,
                    linkedSurfaceFinishLayer, 
                    propLayer,
                    true);
            }
            return false;
        }
        /// <summary>
        /// Mirror of GenericIntelliMoveLayerUpImpl for moving down. The neighbours come from the
        /// stackup's GetLayerBelow and GetLayerAbove, the finish rules use the top electric layer
        /// and BotComponentSide, and the symmetric range is the half on the anchor's side.
        /// </summary>
        protected virtual bool GenericIntelliMoveLayerDownImpl(StackupDataModel stackupDataModel, LayerId layerId)
        {
            IStackup stackup = stackupDataModel.Stackup;
            Guid stackId = layerId.StackId;
            ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
            IReadOnlyHashedCollection<Guid, ILayerStackInfo> stackInfosBefore =
                stackup.GetLayerStackInfos();
            ILayer layer = stackup.GetLayer(layerId);
            Layer propLayer = layer as Layer;
            int indexOfAnchorLayer =
                stackInfo.Layers.FirstIndexWhere(l => l.Id == layerId.Id);
            ILayer oldLayerBelow = stackup.GetLayerBelow(layerId);


            if (oldLayerBelow == null)
            {
                return false;
            }

            if (layer.IsSurfaceFinish())
            {
                // A finish directly above the top electric layer cannot move below it.
                if (stackInfo.TopElectricLayer == oldLayerBelow)
                {
                    // Surface finish only moves to inside positions.
                    return false;
                }
                var layerAbove = stackup.GetLayerAbove(layerId);
                if (layerAbove != null && layerAbove.IsElectric() && layerAbove is Layer)
                {
                    var layerAbovePropertyCollection = layerAbove as Layer;
                    if (layerAbovePropertyCollection.Properties.ContainsKey("CopperOrientation") &&
                        layerAbovePropertyCollection?.GetCooperOrientation() ==
                        Melnotro.LayerStackManager.LayerSchema.CopperOrientation.BotComponentSide)
                    {
                        return false;
                    }
                }
            }

            int minElectrIndex = 0;
            int maxElectrIndex = stackInfo.Layers.Count - 1;
            if (stackInfo.IsSymmetric)
            {
                // Example: Count 11, mid 5 and anchor 8 give the range 5..10. An anchor at or
                // above the midpoint gives the range 0..5.
                if (indexOfAnchorLayer > stackInfo.MasterStackMidIndex)
                {
                    minElectrIndex = stackInfo.MasterStackMidIndex;
                }
                else
                {
                    maxElectrIndex = stackInfo.MasterStackMidIndex;
                }
            }

            Layer linkedSurfaceFinishLayer = null;
            if (layer.IsElectric())
            {
                linkedSurfaceFinishLayer = stackupDataModel.TryGetSurfaceFinishLayer(layerId.StackId, layerId.Id) as Layer;
            }

            if ((indexOfAnchorLayer >= minElectrIndex && indexOfAnchorLayer <= maxElectrIndex) || indexOfAnchorLayer == -1)
            {
                ILayer l3 = oldLayerBelow != null && oldLayerBelow.IsElectric() ? oldLayerBelow : null;
                if (l3 != null && layer.IsSurfaceFinish())
                {
                    stackupDataModel.UpdateLayerOrientation(stackInfo, l3.Id, Melnotro.LayerStackManager.LayerSchema.CopperOrientation.BotComponentSide);
                }

                if (linkedSurfaceFinishLayer != null && propLayer != null && propLayer.Properties.ContainsKey("CopperOrientation"))
                {
                    // Copper whose finish sits on the bottom side (BotComponentSide) jumps over
                    // its finish, so the target becomes the layer below the linked finish.
                    oldLayerBelow = propLayer.GetCooperOrientation() == Melnotro.LayerStackManager.LayerSchema.CopperOrientation.BotComponentSide
                        ? linkedSurfaceFinishLayer.GetLayerBelow(false)
                        : oldLayerBelow;
                }
                MoveLayerOperation(stackupDataModel, layerId, oldLayerBelow.Id, false);
                MoveLinkedLayerOperation(
                    stackupDataModel,
                    layerId,
                    linkedSurfaceFinishLayer,
                    propLayer);
                if (IsStackupTransformationValid(stackInfosBefore, stackup.GetLayerStackInfos()))
                {
                    return true;
                }
                if (l3 != null && layer.IsSurfaceFinish())
                {
                    stackupDataModel.UpdateLayerOrientation(stackInfo, l3.Id, Melnotro.LayerStackManager.LayerSchema.CopperOrientation.TopComponentSide);
                }
                // Undo: the layer goes back before the layer it was moved after.
                MoveLayerOperation(stackupDataModel, layerId, oldLayerBelow.Id, true);
                MoveLinkedLayerOperation(
                    stackupDataModel,
                    layerId,
                    linkedSurfaceFinishLayer, 
                    propLayer);
            }
            if (layer.IsSurfaceFinish())
            {
                return false;
            }

            var groupStartsWith = layer.GetFirstGroupStartsWith("Compatibility");
            if (string.IsNullOrEmpty(groupStartsWith))
            {
                return false;
            }
            ILayer layerToBeSwapped = layer
                .GetLayersBelow(false, l => l.BelongsToGroup(groupStartsWith) && l != stackInfo.MasterStackMidLayer).FirstOrDefault();
            if (layerToBeSwapped != null)
            {
                // Swap trace: [L, P, ..., X] becomes [P, ..., X, L] and then [X, P, ..., L],
                // exchanging L and the group partner X. P is the layer that was directly below L.
                MoveLayerOperation(stackupDataModel, layerId, layerToBeSwapped.Id, false);
                MoveLayerOperation(stackupDataModel, layerToBeSwapped.LayerId, oldLayerBelow.Id, true);
                MoveLinkedLayerOperation(
                    stackupDataModel,
                    layerId,
                    linkedSurfaceFinishLayer, 
                    propLayer);
                if (IsStackupTransformationValid(stackInfosBefore, stackup.GetLayerStackInfos()))
                {
                    return true;
                }
                // Undo: X goes back before L, and L goes before P, restoring the original order.
                MoveLayerOperation(stackupDataModel, layerToBeSwapped.LayerId, layerId.Id, true);
                MoveLayerOperation(stackupDataModel, layerId, oldLayerBelow.Id, true);
                MoveLinkedLayerOperation(
                    stackupDataModel,
                    layerId,
                    linkedSurfaceFinishLayer,
                    propLayer,
                    true);
            }
            return false;
        }

        /// <summary>
        /// Re-attaches a finish to its copper. It does nothing unless there is a linked layer and
        /// the electric layer is a Layer with a CopperOrientation property. Normally the finish is
        /// moved before (above) copper oriented TopComponentSide and after it otherwise. With
        /// inverted set, it goes before copper oriented BotComponentSide instead.
        /// </summary>
        private void MoveLinkedLayerOperation(
            StackupDataModel stackupDataModel, 
            LayerId layerId, 
            ILayer linkedLayer, 
            Layer electricalLayer,
            bool inverted = false)
        {
            if (linkedLayer != null && electricalLayer != null && electricalLayer.Properties.ContainsKey("CopperOrientation"))
            {
                LayerSchema.CopperOrientation copperOrientation = inverted ? LayerSchema.CopperOrientation.BotComponentSide :
                    LayerSchema.CopperOrientation.TopComponentSide;

                var insertPlatingLayerAfterElectricalLayer = electricalLayer.GetCooperOrientation() == copperOrientation;

                MoveLayerOperation(
                    stackupDataModel,
                    linkedLayer.LayerId, 
                    layerId.Id, 
                    insertPlatingLayerAfterElectricalLayer);
            }
        }

        /// <summary>
        /// Applies layerData to an existing layer within one update scope, and throws
        /// ArgumentException for an unknown layer. It records the old material, type, neighbours
        /// and ordering error count, applies the data only if the new type fits this position,
        /// moves a neighbouring surface finish to the copper's component side, resolves the
        /// material, and handles the type change. OnLayerUpdated runs after the scope closes.
        /// </summary>
        protected virtual void UpdateLayerImpl(StackupDataModel stackupDataModel, LayerId layerId, ILayerData layerData, EditorSettings settings = null)
        {
            var layer = stackupDataModel.Stackup.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", "layerId");
            }

            using (var updateLayerScope = stackupDataModel.NewUpdateLayerScope())
            {
               
                var layerMaterialProperty = layer.Type.GetLayerMaterialProperty();
                object currentMaterial = layerMaterialProperty != null
                    ? layer.Properties.GetOrDefault(layerMaterialProperty.PropertyName)
                    : null;

                var oldLayerType = layer.Type;

                var stackInfo = stackupDataModel.Stackup.GetLayerStackInfo(layerId.StackId);

                var layerAbove = layer.GetLayerAbove(false) as Layer;
                var layerBelow = layer.GetLayerBelow(false) as Layer;
                var availableLayerTypes = stackInfo.GetCompatibleLayerTypesForLayer(layerId.Id);
                // Baseline for the finish relocation below: if that relocation raises the number
                // of ordering errors, the whole update is abandoned by throwing.
                var errorsBeforeCalculator = stackInfo.GetLayerOrderingErrors().Count();

                bool overrideMaterialForPlatingLayer = false;
                bool surfaceFinishRelocated = false;
                // If layerData's type is not compatible with this slot, the data is not applied at
                // all. The material handling below still runs on the layer as it is, and no error
                // is raised.
                if (availableLayerTypes.Any(x => x.IsOfType(layerData.TypeId)))
                {
                    stackupDataModel.UpdateLayer(updateLayerScope, layerId, layerData, true);
                }

                // The material is read again after the update, so comparing it with
                // currentMaterial shows whether layerData changed it.
                object newMaterial = layerMaterialProperty != null
                    ? layer.Properties.GetOrDefault(layerMaterialProperty.PropertyName)
                    : null;
                var newLayerType = layer.Type;
                if (layer.IsElectric())
                {
                    // The neighbours were captured before the update, so the check uses the
                    // positions as they were before this edit.
                    if ((layerAbove != null && layerAbove.IsSurfaceFinish()) ||
                        (layerBelow != null && layerBelow.IsSurfaceFinish()))
                    {
                        if (layer.Properties.ContainsKey("CopperOrientation"))
                        {
                            var copperOrientation = layer.GetCooperOrientation();
                            // Copper facing the bottom with a finish above it gets the finish
                            // moved below it. Copper facing the top with a finish below it gets
                            // the finish moved above. Example: [Finish, Cu(Bot)] becomes [Cu,
                            // Finish].
                            if (copperOrientation == LayerSchema.CopperOrientation.BotComponentSide &&
                                layerAbove != null && layerAbove.IsSurfaceFinish())
                            {
                                stackupDataModel.MoveLayer(layerId.StackId,
                                    layerAbove.Id, 
                                    layerId.Id,
                                    false);
                            }
                            if (copperOrientation == LayerSchema.CopperOrientation.TopComponentSide &&
                                layerBelow != null && layerBelow.IsSurfaceFinish())
                            {
                                stackupDataModel.MoveLayer(layerId.StackId,
                                    layerBelow.Id,
                                    layerId.Id,
                                    true);
                            }

                            // The exception is thrown inside the using block, so the update scope
                            // is disposed, and the caller's editor scope is left without Complete.
                            if (errorsBeforeCalculator <
                                stackupDataModel.Stackup.GetLayerStackInfo(layerId.StackId)
                                    .GetLayerOrderingErrors().Count())
                                throw new OperationCanceledByUserException();

                            surfaceFinishRelocated = true;
                        }
                    }

                }

                // For a surface finish that was not relocated, a "Material" reference in layerData
                // takes priority and forces the material to be reapplied even when it equals the
                // current one.
                if (!surfaceFinishRelocated && layer.IsSurfaceFinish())
                {
                    if (layerData.Properties.GetOrDefault("Material") is EntityReference platingMaterialReference)
                    {
                        newMaterial = platingMaterialReference;
                        overrideMaterialForPlatingLayer = true;
                    }
                }
                // Material given by reference is resolved by id, from the document library first
                // and then the default library. It is applied when it changed, when
                // ForceUpdateMaterial is set, or when the finish override above applies. An id
                // found in neither library leaves the layer as it is.
                if (newMaterial is EntityReference currentMaterialReference)
                {
                    if (!object.Equals(newMaterial, currentMaterial) || 
                        settings?.LayerEditorSettings?.ForceUpdateMaterial == true || 
                        overrideMaterialForPlatingLayer)
                    {
                        IEntity material = Document.MaterialLibrary?.Library.GetEntity(currentMaterialReference.Id);
                        if (material == null)
                        {
                            material = Document.DefaultMaterialLibrary?.GetEntity(currentMaterialReference.Id);
                        }
                        if (material != null)
                        {
                            UpdateMaterialImpl(stackupDataModel, layerId, layer, material, updateLayerScope);
                        }
                    }
                }
                else if (newMaterial is string currentMaterialName)
                {
                    if (!object.Equals(newMaterial, currentMaterial) || settings?.LayerEditorSettings?.ForceUpdateMaterial == true)
                    {
                        IEntity material = Document.MaterialLibrary?.Library
                            .GetAllEntities().FirstOrDefault(x => x.ShortDisplayName == currentMaterialName);
                        if (material != null)
                        {
                            UpdateMaterialImpl(stackupDataModel, layerId, layer, material, updateLayerScope);
                        }
                    }
                }
                // After a type change, the old referenced material is checked against the new
                // type's material property. If it does not fit that property's ExtensibleTypeId
                // and the change is not a core/prepreg switch, the default material for the layer
                // is set. If the property has no ExtensibleTypeId, nothing is changed.
                if (oldLayerType.Id != newLayerType.Id)
                {
                    if (currentMaterial is EntityReference oldMaterialReference)
                    {
                        var materialReferencePropertyName = newLayerType.GetSchemaExtension().MaterialRefPropertyName;
                        var materialProperty = newLayerType.DefaultProperties.GetByKey(materialReferencePropertyName);
                        IEntity material = Document.MaterialLibrary?.Library.GetEntity(oldMaterialReference.Id);
                        if (material == null)
                        {
                            material = Document.DefaultMaterialLibrary?.GetEntity(oldMaterialReference.Id);
                        }
                        if (material != null)
                        {
                            if (materialProperty.ExtensibleTypeId.HasValue)
                            {
                                if (!material.Type.IsOfType(materialProperty.ExtensibleTypeId.Value) && !IsLayerTypesCompatible(oldLayerType, newLayerType))
                                {
                                    SetDefaultMaterial(stackupDataModel, layerId, updateLayerScope);
                                }
                            }
                        }
                    }
                }
            }
            
            // Called after the update scope is disposed, so the template sync sees the finished
            // layer.
            OnLayerUpdated(stackupDataModel, layer.LayerId);
        }
        /// <summary>
        /// Applies a material, first switching the layer to a derived type whose material property
        /// expects exactly this material's type when the current type does not. The type is changed
        /// before the material is written.
        /// </summary>
        private void UpdateMaterialImpl(StackupDataModel stackupDataModel, LayerId layerId, ILayer layer, IEntity material, StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            var newLayerType = AdoptLayerTypeFromMaterial(layer.Type, material);
            if (newLayerType != layer.Type)
            {
                stackupDataModel.UpdateLayerType(updateLayerScope, layerId, newLayerType.Id);
            }
            stackupDataModel.UpdateLayerMaterial(updateLayerScope, layerId, material);
        }
        /// <summary>
        /// If the service is missing or returns no default, the material is left as it is.
        /// </summary>
        private void SetDefaultMaterial(StackupDataModel stackupDataModel, LayerId layerId, StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            var material = StackupInfoService?.GetDefaultLayerMaterial(stackupDataModel.Stackup, layerId);
            if (material != null)
            {
                stackupDataModel.UpdateLayerMaterial(updateLayerScope, layerId, material);
            }
        }
        /// <summary>
        /// Keeps the layer type when its material property's ExtensibleTypeId equals the material's
        /// TypeId. Otherwise it returns the first derived type whose property id matches exactly,
        /// or the original type when none does. Example: a material whose type only a subtype's
        /// property accepts switches the layer to that subtype.
        /// </summary>
        protected virtual ITypeMetadata AdoptLayerTypeFromMaterial(ITypeMetadata layerType, IEntity material)
        {
            var materialPropertyId = layerType.GetLayerMaterialProperty()?.ExtensibleTypeId;
            var materialTypeId = material.TypeId;
            if (materialPropertyId == null || materialPropertyId != materialTypeId)
            {
                foreach (var typeMetadata in Document.LayerSchema.GetDerivedTypes(layerType.Id))
                {
                    materialPropertyId = typeMetadata.GetLayerMaterialProperty()?.ExtensibleTypeId;
                    materialTypeId = material.TypeId;
                    if (materialPropertyId == materialTypeId)
                    {
                        return typeMetadata;
                    }
                }
            }
            return layerType;
        }
        /// <summary>
        /// True only for the mid layer of a symmetric stack.
        /// </summary>
        protected virtual bool IsLayerNotMovable(ILayerStackInfo stackInfo, ILayer layer)
        {
            return stackInfo.IsSymmetric && layer == stackInfo.MasterStackMidLayer;
        }
        /// <summary>
        /// Hook that lets derived editors forbid deleting certain layers. The base version allows
        /// every layer to be deleted.
        /// </summary>
        protected virtual bool IsLayerNotRemovable(ILayerStackInfo stackInfo, ILayer layer)
        {
            return false;
        }
        /// <summary>
        /// Pairs the before and after stack infos by position with ElementAt, so both collections
        /// must list the stacks in the same order. Any extra entries after the before count are not
        /// examined, and any failing pair makes the whole result false.
        /// </summary>
        protected virtual bool IsStackupTransformationValid(IReadOnlyCollection<ILayerStackInfo> stackInfosBefore, IReadOnlyCollection<ILayerStackInfo> stackInfosAfter)
        {
            for(var i = 0; i < stackInfosBefore.Count; i++)
            {
                var stackInfoBefore = stackInfosBefore.ElementAt(i);
                var stackInfoAfter = stackInfosAfter.ElementAt(i);
                if (!IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Valid when two conditions hold. First, a stack that is symmetric both before and after
        /// must keep the same mid layer (compared by reference). Second, the ordering after the
        /// change must be valid, or must have no more ordering errors than before. Example: 2
        /// errors before and 2 after passes, while 2 before and 3 after fails.
        /// </summary>
        protected virtual bool IsLayerStackTransformationValid(ILayerStackInfo stackInfoBefore, ILayerStackInfo stackInfoAfter)
        {
            return (!stackInfoBefore.IsSymmetric || !stackInfoAfter.IsSymmetric ||
                       stackInfoBefore.MasterStackMidLayer == stackInfoAfter.MasterStackMidLayer) &&
                       (stackInfoAfter.IsValidLayerOrdering ||
                        stackInfoAfter.GetLayerOrderingErrors().Count() <= stackInfoBefore.GetLayerOrderingErrors().Count());
        }
        /// <summary>
        /// With ignoreShared set, the layer is removed through DeleteLayer with its flag. Otherwise
        /// StackupDataModel.DeleteSharedLayer is used. Branch links and the template are cleaned up
        /// afterwards in OnLayerDeleted.
        /// </summary>
        protected virtual void DeleteLayerImpl(StackupDataModel stackupDataModel, LayerId layerId, bool ignoreShared = false)
        {
            if (ignoreShared)
            {
                stackupDataModel.DeleteLayer(layerId, true);
            }
            else
            {
                stackupDataModel.DeleteSharedLayer(layerId);
            }
            OnLayerDeleted(stackupDataModel, layerId);
        }
        #endregion

        #region PostProcessDataChangesImpl
        /// <summary>
        /// After an insert, the stack's template is synced or split off.
        /// </summary>
        protected virtual void OnLayerInserted(StackupDataModel stackupDataModel, LayerId layerId)
        {
            InsertTemplateIfRequired(stackupDataModel, layerId);
        }
        /// <summary>
        /// After an update, the stack's template is synced or split off.
        /// </summary>
        protected virtual void OnLayerUpdated(StackupDataModel stackupDataModel, LayerId layerId)
        {
            InsertTemplateIfRequired(stackupDataModel, layerId);
        }
        /// <summary>
        /// Every branch section stack that references the deleted layer as parent or as its own
        /// layer has both links cleared. Only BranchSectionStack instances are changed, and then
        /// the stack's template is synced.
        /// </summary>
        protected virtual void OnLayerDeleted(StackupDataModel stackupDataModel, LayerId layerId)
        {
            foreach (var branchSectionStack in stackupDataModel.Stackup.Branches
                .SelectMany(x => x.BranchSections)
                .SelectMany(x => x.Stacks)
                .Where(x => x.ParentLayerId == layerId || x.LayerId == layerId).OfType<BranchSectionStack>())
            {
                branchSectionStack.ParentLayerId = null;
                branchSectionStack.LayerId = null;
            }
            InsertTemplateIfRequired(stackupDataModel, layerId);
        }

        /// <summary>
        /// Only a LayerStack with a TemplateId takes part. If the template is used by more than one
        /// stack, the edited stack gets a new template of its own (a null id if none is created),
        /// and the other stacks keep the old one. Otherwise the template is updated in place.
        /// Example: A and B share T, so editing A gives A a new template and leaves B on T.
        /// </summary>
        private void InsertTemplateIfRequired(StackupDataModel stackupDataModel,
            LayerId layerId)
        {
            var stack = stackupDataModel.Stackup.Stacks.Dictionary.GetOrDefault(layerId.StackId) as Melnotro.LayerStackManager.Implementation.DataModel.LayerStack;
            if (stack?.TemplateId != null)
            {
                if (stackupDataModel.Stackup.Stacks.Where(x =>
                    x.TemplateId == stack.TemplateId).ToArray().Length > 1)
                {
                    var newTemplate = stackupDataModel.CreateStackTemplate(stack);
                    stack.TemplateId = newTemplate?.Id;
                     return;
                }
              
                stackupDataModel.UpdateStackTemplate(stack);
            }
        }

        /// <summary>
        /// Runs after the transaction's changes. It calls the base post-processing and the
        /// integration editor, then normalises length values in every changed property collection
        /// (skipping removed layers), and then reconciles weight and thickness on changed foil
        /// layers. Each pass uses its own update scope.
        /// </summary>
        protected override void PostProcessDataChangesImpl(IStackupDataTransactionContext transactionContext)
        {
            base.PostProcessDataChangesImpl(transactionContext);

            Document.IntegrationEditor?.LayerEditorPostProcessChanges(transactionContext);

            // Layers are found through their property collections, so a layer appears here only if
            // its properties were touched in this transaction.
            var changedLayers = transactionContext.TransactionStateTracker.GetAffectedObjects<LayerPropertyCollection>()
                .Select(lpc => lpc.Layer).ToList();

            if (changedLayers.Any())
            {
               
                using (var updateLayerScope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    foreach (var layer in changedLayers)
                    {
                        var layerState = transactionContext.TransactionStateTracker.GetState(layer);
                        if (layerState != null && layerState.IsRemoved)
                        {
                            continue;
                        }
                        PostProcessLayerChanges(transactionContext, layer, updateLayerScope);
                    }
                }
            }

            var changedFoilLayers = transactionContext.TransactionStateTracker.GetAffectedObjects<LayerPropertyCollection>()
                .Where(lpc => lpc.Layer.Type.IsOfType(StandardLayerSchemaTypes.FoilLayerTypeId)).Select(lpc => lpc.Layer).ToList();

            if (changedFoilLayers.Any())
            {
                using (var updateLayerScope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    foreach (var changedFoilLayer in changedFoilLayers)
                    {
                        IObjectState propsState =
                            transactionContext.TransactionStateTracker.GetState(changedFoilLayer.Properties);

                        // True when the foil type's default properties include both Thickness and
                        // Weight.
                        bool valuesBefore =
                            changedFoilLayer.AggregatedProperties.DefaultProperties.ContainsKey("Thickness") &&
                            changedFoilLayer.AggregatedProperties.DefaultProperties.ContainsKey("Weight");

                        string materialRefPropertyName =
                            changedFoilLayer.Type.GetSchemaExtension().MaterialRefPropertyName;

                        bool materialChanged = !string.IsNullOrEmpty(materialRefPropertyName) &&
                                               propsState.IsDictionaryModified &&
                                               propsState.GetModifiedDictionaryKeys().Contains(materialRefPropertyName);
                        bool weightChanged = propsState.IsDictionaryModified &&
                                             propsState.GetModifiedDictionaryKeys().Contains("Weight");

                        bool thicknessChanged = propsState.IsDictionaryModified &&
                                                propsState.GetModifiedDictionaryKeys().Contains("Thickness");

                        // Nothing to reconcile when both defaults exist and either neither value
                        // changed, both changed together, or the material changed. Example:
                        // editing only Weight on such a layer continues to the reconciliation
                        // below.
                        if (valuesBefore && ((!thicknessChanged && !weightChanged) ||
                                         (weightChanged && thicknessChanged) ||
                             materialChanged))
                        {
                            continue;
                        }

                        MassValue? weightMassOz = null;
                        MassValue? weightMassOzBefore = null;
                        LengthValue? thicknessValue = null;

                        if (weightChanged)
                        {
                            // The weight as it was before the transaction, converted to ounces, so
                            // that it can be compared with the current weight.
                            object ozMass = propsState.GetOriginalDictionaryValue("Weight");
                            weightMassOzBefore = ozMass == null
                                ? null
                                : (MassValue?)(MassOunceValue?) PropertyValueConverter.Convert(
                                    ozMass,
                                    changedFoilLayer.Type.DefaultProperties.GetByKey("Weight"),
                                    true);
                        }

                        object result;
                        if (changedFoilLayer.Properties.TryGetValue("Weight", out result))
                        {
                            weightMassOz = (MassValue?)(MassOunceValue?) PropertyValueConverter.Convert(
                                result,
                                changedFoilLayer.Type.DefaultProperties.GetByKey("Weight"),
                                true);
                        }

                        if (changedFoilLayer.Properties.TryGetValue("Thickness", out object result1))
                        {
                            thicknessValue = (LengthValue?) PropertyValueConverter.Convert(
                                result1,
                                changedFoilLayer.Type.DefaultProperties.GetByKey("Thickness"),
                                true);
                        }

                        // A weight counts as changed only if its value in ounces differs.
                        // Re-entering the same mass in another unit does not count.
                        weightChanged = weightChanged && weightMassOz != weightMassOzBefore;

                        // In a writable document with a weight present, the thickness is
                        // recomputed from the weight when the weight changed or there is no
                        // thickness. Example: Weight set to 1 oz gives Thickness =
                        // WeightToThickness(1 oz).
                        if (!transactionContext.Document.IsReadOnly && weightMassOz.HasValue &&
                            (weightChanged || thicknessValue == null))
                        {
                            transactionContext.StackupDataModel.UpdateLayerProperty(
                                updateLayerScope,
                                changedFoilLayer.LayerId,
                                "Thickness",
                                CopperWeightToThicknessConverter.WeightToThickness(weightMassOz.Value),
                                true
                            );
                        }
                        else
                        {
                            // Otherwise, with a thickness present, the weight is recomputed from
                            // the thickness only when it is missing or below minimumWeight.
                            // Example: a thickness edit with Weight 1 oz keeps 1 oz, while Weight
                            // 0.05 oz is replaced.
                            if (thicknessValue.HasValue)
                            {
                                if (weightMassOz.HasValue)
                                {
                                    if (!(weightMassOz < minimumWeight))
                                    {
                                        continue;
                                    }
                                }
                                transactionContext.StackupDataModel.UpdateLayerProperty(
                                    updateLayerScope,
                                    changedFoilLayer.LayerId,
                                    "Weight",
                                    CopperWeightToThicknessConverter.ThicknessToWeight(thicknessValue.Value),
                                    true
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each modified property key whose current value is a LengthValue, the value is
        /// converted to LengthValue.DefaultUnit, limited to at most 214748, rounded to 4 decimals,
        /// and written back. Example: 3.123456 becomes 3.1235. Null or empty keys and non-length
        /// values are skipped.
        /// </summary>
        private void PostProcessLayerChanges(IStackupDataTransactionContext transactionContext, ILayer layer,
            StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            // No tracked state, or a property dictionary that was not modified, means there is
            // nothing to normalise for this layer.
            var layerPropsState = transactionContext?.TransactionStateTracker?.GetState(layer.Properties);
            if (layerPropsState == null || !layerPropsState.IsDictionaryModified)
            {
                return;
            }
            foreach (var x in layerPropsState.GetModifiedDictionaryKeys() ?? Enumerable.Empty<object>())
            {
                var xStr = x?.ToString();
                if (!string.IsNullOrEmpty(xStr))
                {
                    object propInLayer;
                    if (layer.Properties.TryGetValue(xStr, out propInLayer))
                    {
                        // fix for wrong units validation
                        var propInLayer2 = propInLayer as LengthValue?;
                        if (propInLayer2 != null)
                        {
                            var propInMils = propInLayer2.GetValueOrDefault().ConvertTo(LengthValue.DefaultUnit);
                            var num = propInMils.Value;
                            if (num > 214748d)
                            {
                                num = 214748d;
                            }
                            var valueToUpdate = new LengthValue(Math.Round(num, 4), LengthValue.DefaultUnit);

                            // The value is written back even when rounding and clamping left it
                            // the same.
                            transactionContext.StackupDataModel.UpdateLayerProperty(updateLayerScope, layer.LayerId, xStr,
                                valueToUpdate);
                        }
                    }
                }
            }
        }
        #endregion

    }
}
