/*
 * Supplies standard stackup answers on top of the default info service. It builds
 * StandardLayerStackInfo objects and fixes the defaults: prepreg as the isolation type, core as
 * the isolation core type, every via span type, and laser as the only drill span type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Implementation.Geometry;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardStackupInfoService : DefaultStackupInfoService
    {
        #region Constructor

        public StandardStackupInfoService(IStackupDocumentInternal document) : base(document)
        {
        }

        #endregion

        #region IStackupInfoService implementation

        /// <summary>
        /// Each call returns a new StandardLayerStackInfo bound to the document's layer schema.
        /// </summary>
        public override ILayerStackInfo CreateLayerStackInfo(IStackup stackup, Guid stackId)
        {
            return new StandardLayerStackInfo(((IStackupDocument)Document).LayerSchema, stackup, stackId);
        }

        public override Guid GetDefaultIsolationLayerTypeId()
        {
            return StandardLayerSchemaTypes.PrepregLayerTypeId;
        }

        public override Guid GetDefaultIsolationCoreLayerTypeId()
        {
            return StandardLayerSchemaTypes.CoreLayerTypeId;
        }

        /// <summary>
        /// stackId is ignored, and every value of ViaSpanType is offered for every stack.
        /// </summary>
        public override IEnumerable<ViaSpanType> GetAvailableViaSpanTypesForStack(Guid stackId)
        {
            return Enum.GetValues(typeof(ViaSpanType)).Cast<ViaSpanType>();
        }

        /// <summary>
        /// stackId is ignored, and a new one-element array holding Laser is returned on each call.
        /// </summary>
        public override IEnumerable<DrillSpanType> GetAvailableDrillSpanTypesForStack(Guid stackId)
        {
            return new DrillSpanType[] { DrillSpanType.Laser };
        }

        #endregion
    }
}
