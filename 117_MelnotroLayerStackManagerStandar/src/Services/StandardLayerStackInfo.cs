/*
 * Describes a standard stackup's layer stack: which layer types may be added to it, which types a
 * given layer may switch to, and which layer orderings are invalid. Rigid and flex stacks draw
 * from two fixed type lists, which are mapped to metadata through the layer schema. The top and
 * bottom electric master layers drive both the compatibility filter and the extra ordering check.
 * That check adds an error for each isolation layer placed outside them, on top of the base
 * class's errors.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.StandardStackup.Properties;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardLayerStackInfo : LayerStackInfo
    {
        #region Static fields

        /// <summary>
        /// Rigid stacks get these eight types; the flex list below has the same types plus the
        /// bikini coverlay type.
        /// </summary>
        private static readonly Guid[] availableRigidStackLayerTypes =
        {
            StandardLayerSchemaTypes.SignalLayerTypeId,
            StandardLayerSchemaTypes.PlaneLayerTypeId,
            StandardLayerSchemaTypes.IsolationLayerTypeId,
            StandardLayerSchemaTypes.CoreLayerTypeId,
            StandardLayerSchemaTypes.PrepregLayerTypeId,
            StandardLayerSchemaTypes.CopperPlatingLayerTypeId,
            BaseLayerSchemaTypes.SolderMaskLayerTypeId,
            BaseLayerSchemaTypes.OverlayLayerTypeId
        };

        private static readonly Guid[] availableFlexStackLayerTypes =
        {
            StandardLayerSchemaTypes.SignalLayerTypeId,
            StandardLayerSchemaTypes.PlaneLayerTypeId,
            StandardLayerSchemaTypes.IsolationLayerTypeId,
            StandardLayerSchemaTypes.CoreLayerTypeId,
            StandardLayerSchemaTypes.PrepregLayerTypeId,
            StandardLayerSchemaTypes.CopperPlatingLayerTypeId,
            BaseLayerSchemaTypes.SolderMaskLayerTypeId,
            BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId,
            BaseLayerSchemaTypes.OverlayLayerTypeId
        };

        #endregion

        #region Constructor

        public StandardLayerStackInfo(ITypeMetadataProvider layerSchema, IStackup stackup, Guid? stackId = null) : base(layerSchema, stackup, stackId)
        {
        }

        #endregion

        #region Base methods

        #region AvailableLayerTypesForStack

        /// <summary>
        /// The stack is cast to ILayerStackData to read IsFlex; ids the layer schema does not
        /// resolve are dropped by the null filter, and ToList returns a materialized list.
        /// </summary>
        public override IEnumerable<ITypeMetadata> GetAvailableLayerTypesForStack()
        {
            return ((ILayerStackData)Stack).IsFlex
                ? availableFlexStackLayerTypes.Select(tid => LayerSchema.GetTypeMetadata(tid)).Where(t => t != null).ToList()
                : availableRigidStackLayerTypes.Select(tid => LayerSchema.GetTypeMetadata(tid)).Where(t => t != null).ToList();
        }

        #endregion

        #region Other methods

        /// <summary>
        /// The top and bottom electric master layers may only switch to types that carry electric
        /// signals; any other layer keeps the base list unfiltered.
        /// </summary>
        public override IEnumerable<ITypeMetadata> GetCompatibleLayerTypesForLayer(Guid layerId)
        {
            if (TopElectricMasterLayer?.Id == layerId || BotElectricMasterLayer?.Id == layerId)
                return base.GetCompatibleLayerTypesForLayer(layerId).Where(t => t.IsElectricSignals());

            return base.GetCompatibleLayerTypesForLayer(layerId);
        }

        #endregion

        /// <summary>
        /// For example, with the top electric master at index 2 and the bottom at 9, an isolation
        /// layer at 1 gets the no-outer-electric-layer error, one at 10 gets the
        /// no-inner-electric-layer error, and one at 5 passes. The dielectric index is nullable, so
        /// both comparisons are lifted: if any index involved is null, the test is false and no
        /// error is added.
        /// </summary>
        protected override IEnumerable<ILayerOrderingError> CollectLayerOrderingErrors()
        {
            var orderingErrors = new List<ILayerOrderingError>(base.CollectLayerOrderingErrors());

            var topElectricMasterLayerIndex = GetMasterLayerIndex(TopElectricMasterLayer);
            var botElectricMasterLayerIndex = GetMasterLayerIndex(BotElectricMasterLayer);

            // Only main layers that are isolation layers are checked, and the two tests run
            // independently of each other.
            foreach (var dielectricLayer in MainLayers.Where(l => l.IsIsolation()))
            {
                int? dielectricLayerIndex = GetMasterLayerIndex(dielectricLayer);

                if (dielectricLayerIndex < topElectricMasterLayerIndex)
                {
                    // isolation layer is outside the top electric layer
                    orderingErrors.Add(new LayerOrderingError(Stack, dielectricLayer, string.Format(Resources.Validation_Layer_Ordering_DielectricNoOuterElectricLayer, dielectricLayer.Name, dielectricLayer.Type.DisplayName)));
                }

                if (dielectricLayerIndex > botElectricMasterLayerIndex)
                {
                    // isolation layer is outside the bot electric layer
                    orderingErrors.Add(new LayerOrderingError(Stack, dielectricLayer, string.Format(Resources.Validation_Layer_Ordering_DielectricNoInnerElectricLayer, dielectricLayer.Name, dielectricLayer.Type.DisplayName)));
                }
            }

            return orderingErrors;
        }

        #endregion
    }
}
