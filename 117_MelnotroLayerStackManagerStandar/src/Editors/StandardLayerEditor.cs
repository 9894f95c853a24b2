/*
 * Adds standard stack-up rules to layer editing. A stack's outermost electric layers are locked:
 * they cannot be moved, and their placement and copper orientation cannot be edited. A
 * transformation is rejected when it changes which layers are the first and last electric master
 * layers, or when it pushes plane or signal counts past fixed limits. When a bikini coverlay or
 * solder mask is inserted, the requested reference layer is replaced by the outer electric master
 * layer, or by the copper plating next to it. The new layer therefore goes before the top copper
 * or after the bottom copper, depending on insertBefore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.ComponentModel;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Implementation.Units;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.StandardStackup.Properties;

namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardLayerEditor : LayerEditorBase
    {
        public StandardLayerEditor(IStackupDocumentInternal document) : base(document)
        {
        }

        /// <summary>
        /// This can only narrow the base answer. ComponentPlacement and CopperOrientation are
        /// matched by id name and are denied on the outer electric layers of the layer's own stack,
        /// whose values PostProcessLayersDataChanges sets.
        /// </summary>
        protected override bool CanEditPropertyImpl(IStackup stackup, ILayer layer, IPropertyMetadata property)
        {
            var result = base.CanEditPropertyImpl(stackup, layer, property);

            if (result && (property.Id.Name == "ComponentPlacement" || property.Id.Name == "CopperOrientation"))
            {
                var stackInfo = stackup.GetLayerStackInfo(layer.LayerId.StackId);
                result = (layer != stackInfo.TopElectricLayer) && (layer != stackInfo.BotElectricLayer);
            }

            return result;
        }

        /// <summary>
        /// Rejects a change only when the count after exceeds maxCount and did not drop. With
        /// maxCount 16: going from 16 to 17 fails, 17 to 17 fails and 18 to 17 passes. A stack over
        /// the limit may therefore shrink, but it cannot grow or stay at the same count.
        /// </summary>
        bool IsValidLayerTypesCountTransformationValid(IReadOnlyCollection<ILayer> layersBefore,
            IReadOnlyCollection<ILayer> layersAfter, Func<ILayer, bool> layerTypePredicate, int maxCount)
        {
            int layerCountBefore = layersBefore.Count(layerTypePredicate);
            int layerCountAfter = layersAfter.Count(layerTypePredicate);

            if (layerCountAfter > maxCount && layerCountAfter >= layerCountBefore)
            {
                return false;
            }

            return true;
        }

        bool IsValidLayerTypesCountTransformationValid(IReadOnlyCollection<ILayer> layersBefore,
            IReadOnlyCollection<ILayer> layersAfter)
        {
            // Electric planes are capped at 16 and signal layers at 32, and both limits must hold.
            return IsValidLayerTypesCountTransformationValid(layersBefore, layersAfter, x => x.IsElectricPlane(), 16)
                   && IsValidLayerTypesCountTransformationValid(layersBefore, layersAfter, x => x.IsElectricSignals(),
                       32);
        }

        /// <summary>
        /// Outer electric layers are pinned in place on top of whatever the base already forbids;
        /// the comparison is by reference.
        /// </summary>
        protected override bool IsLayerNotMovable(ILayerStackInfo stackInfo, ILayer layer)
        {
            if (base.IsLayerNotMovable(stackInfo, layer))
            {
                return true;
            }

            return (stackInfo.TopElectricLayer == layer || stackInfo.BotElectricLayer == layer);
        }

        /// <summary>
        /// Checks run in order and the first failure returns false: base rules, then an unchanged
        /// first electric master layer, then an unchanged last one, then the type count limits.
        /// </summary>
        protected override bool IsLayerStackTransformationValid(
            ILayerStackInfo stackInfoBefore, ILayerStackInfo stackInfoAfter)
        {
            if (!base.IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter))
            {
                return false;
            }

            // Layers are compared by reference, so a reorder that brings a different layer into
            // the first electric position fails.
            var masterTopLayerBefore = GetMasterTopLayer(stackInfoBefore);
            var masterTopLayerAfter = GetMasterTopLayer(stackInfoAfter);
            if (masterTopLayerBefore != masterTopLayerAfter)
            {
                return false;
            }

            // For example, when the electric master layers drop from two to one, the bottom
            // changes from the second layer to null, and the change is rejected.
            var masterBottomLayerBefore = GetMasterBottomLayer(stackInfoBefore);
            var masterBottomLayerAfter = GetMasterBottomLayer(stackInfoAfter);
            if (masterBottomLayerBefore != masterBottomLayerAfter)
            {
                return false;
            }

            // if master top/bottom layer changed to non-electric layer - do not allow such transformation
            if (stackInfoBefore.TopElectricLayer == null)
            {
                var masterTopLayer = GetMasterTopLayer(stackInfoBefore);
                if (masterTopLayer != null && masterTopLayer != GetMasterTopLayer(stackInfoAfter))
                {
                    return false;
                }
            }

            if (stackInfoBefore.BotElectricLayer == null)
            {
                var masterBottomLayer = GetMasterBottomLayer(stackInfoBefore);
                if (masterBottomLayer != null && masterBottomLayer != GetMasterBottomLayer(stackInfoAfter))
                {
                    return false;
                }
            }

            // The count limits use master layers only, both before and after.
            if (!IsValidLayerTypesCountTransformationValid(stackInfoBefore.MasterLayers, stackInfoAfter.MasterLayers))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both insertion paths apply the same redirect for bikini coverlay and solder mask types,
        /// replacing the caller's refLayerId whenever the stack is found; other types pass through
        /// unchanged.
        /// </summary>
        protected override ILayer InsertDefaultLayerOperation(StackupDataModel stackupDataModel, string name, Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            var layerTypeBik = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            if (layerTypeBik.IsBikiniCoverlay() || layerTypeBik.IsSolderMask())
            {
                refLayerId = ModifyReferenceLayer(stackupDataModel, stackId, refLayerId, insertBefore);
            }
            return base.InsertDefaultLayerOperation(stackupDataModel, name, layerTypeId, stackId, refLayerId, insertBefore);
        }

        protected override ILayer InsertDefaultLayerImpl(StackupDataModel stackupDataModel, string name, Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            var layerTypeBik = Document.LayerSchema.GetTypeMetadata(layerTypeId);
            if (layerTypeBik.IsBikiniCoverlay() || layerTypeBik.IsSolderMask())
            {
                refLayerId = ModifyReferenceLayer(stackupDataModel, stackId, refLayerId, insertBefore);
            }
            return base.InsertDefaultLayerImpl(stackupDataModel, name, layerTypeId, stackId, refLayerId, insertBefore);
        }

        /// <summary>
        /// Returns refLayerId untouched when stackId is not in the stackup. Otherwise the stack is
        /// expected to hold at least one electric master layer, because the looked-up layer is
        /// dereferenced.
        /// </summary>
        private Guid? ModifyReferenceLayer(StackupDataModel stackupDataModel, Guid stackId, Guid? refLayerId, bool insertBefore)
        {
            var stack = stackupDataModel.Stackup.Stacks.Dictionary.GetOrDefault(stackId);
            if (stack != null)
            {
                if (insertBefore)
                {
                    // When inserting before, the anchor is the first electric master layer, or the
                    // copper plating directly above it, so the new layer goes before the plating
                    // too.
                    var topMasterLayer = GetMasterTopLayer(stack.LayerStackInfo);
                    var topMasterLayerAbove = topMasterLayer.GetLayerAbove();
                    if (topMasterLayerAbove != null && topMasterLayerAbove.IsCopperPlating())
                    {
                        refLayerId = topMasterLayerAbove.LayerId.Id;
                    }
                    else
                    {
                        refLayerId = topMasterLayer.Id;
                    }
                }
                else
                {
                    // Returns null when there is at most one electric master layer, so a
                    // single-copper stack uses its only electric layer instead.
                    var bottomMasterLayer = GetMasterBottomLayer(stack.LayerStackInfo) ?? GetMasterTopLayer(stack.LayerStackInfo);
                    // The same rule applies downward: copper plating directly below the anchor
                    // becomes the reference.
                    var masterLayerBelow = bottomMasterLayer.GetLayerBelow();
                    if (masterLayerBelow != null && masterLayerBelow.IsCopperPlating())
                    {
                        refLayerId = masterLayerBelow.LayerId.Id;
                    }
                    else
                    {
                        refLayerId = bottomMasterLayer.Id;
                    }
                }
            }
            return refLayerId;
        }

        /// <summary>
        /// Returns the first electric layer in MasterLayers order, or null when none is electric.
        /// </summary>
        private ILayer GetMasterTopLayer(ILayerStackInfo stack)
        {
            return stack.MasterLayers.Where(l => l.IsElectric()).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Requires two or more electric master layers, so top and bottom never name the same
        /// layer. For example, electric layers [L1] give null, and [L1, L2, L3] give L3.
        /// </summary>
        private ILayer GetMasterBottomLayer(ILayerStackInfo stack)
        {
            var electricMasterLayers = stack.MasterLayers.Where(l => l.IsElectric()).ToList();
            if (electricMasterLayers.Count <= 1)
            {
                return null;
            }

            return electricMasterLayers.LastOrDefault();
        }
    }
}
