/*
 * Layer stack info for PE stacks. It picks the layer types offered for a stack from one of two
 * fixed lists, depending on whether the stack is flex. After the base collection pass, it
 * redefines which layers count as electric and which count as isolation. Both lists share the five
 * PE types and the overlay type; rigid stacks add solder mask, and flex stacks add bikini coverlay
 * instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Component.Configuration;
using static Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors;
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PELayerStackInfo : LayerStackInfo
    {
        /// <summary>
        /// The order of these entries is the order in which the available types are returned.
        /// </summary>
        private static readonly Guid[] availableRigidStackLayerTypes =
        {
            PELayerSchemaTypes.PEConductiveLayerTypeId,
            PELayerSchemaTypes.PENonConductiveLayerTypeId,
            PELayerSchemaTypes.PEPrepregLayerTypeId,
            PELayerSchemaTypes.PECoreLayerTypeId,
            PELayerSchemaTypes.PEIsolationLayerTypeId,
            BaseLayerSchemaTypes.SolderMaskLayerTypeId,
            BaseLayerSchemaTypes.OverlayLayerTypeId
        };

        private static readonly Guid[] availableFlexStackLayerTypes =
        {
            PELayerSchemaTypes.PEConductiveLayerTypeId,
            PELayerSchemaTypes.PENonConductiveLayerTypeId,
            PELayerSchemaTypes.PEPrepregLayerTypeId,
            PELayerSchemaTypes.PECoreLayerTypeId,
            PELayerSchemaTypes.PEIsolationLayerTypeId,
            BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId,
            BaseLayerSchemaTypes.OverlayLayerTypeId
        };

        #region Constructors
        public PELayerStackInfo(ITypeMetadataProvider layerSchema, IStackup stackup, Guid? stackId)
            : base(layerSchema, stackup, stackId)
        {

        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Stack is cast to ILayerStackData, which throws InvalidCastException if the stack does
        /// not implement it. IDs whose metadata lookup returns null are dropped, so a schema
        /// lacking the PE types yields a shorter list, possibly an empty one.
        /// </summary>
        public override IEnumerable<ITypeMetadata> GetAvailableLayerTypesForStack()
        {
            // List of types is stored in arrays
            var availableLayerSchemaTypes =
                ((ILayerStackData)Stack).IsFlex ? availableFlexStackLayerTypes : availableRigidStackLayerTypes;

            return availableLayerSchemaTypes.Select(tid => LayerSchema.GetTypeMetadata(tid)).Where(t => t != null).ToList();
        }

        /// <summary>
        /// Collects all information about the layers in the stack
        /// </summary>
        public override void CollectInfo()
        {
            base.CollectInfo();
            // Replaces the base lists, so it must follow base.CollectInfo. Electric layers become
            // the PE conductive ones, and isolation layers become the PE non-conductive ones.
            ElectricLayersInfo = Layers.Where(x => x.IsPEConductiveLayer()).ToList();
            IsolationLayersInfo = Layers.Where(x => x.IsPENonConductiveLayer()).ToList();
        }

        #endregion
    }
}
