using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for drill spans in general and specific types of drill spans.
    /// </summary>
    public interface IDrillSpanEditor : IStackupEntityEditor
    {
        #region MethodsRegion
        // Common general
        /// <summary>
        /// Determines whether an entity type may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDefaultDrillSpan(DrillSpanType? type, Guid stackId, Guid? refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Inserts an entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        IDrillSpan InsertDefaultDrillSpan(DrillSpanType? type, Guid stackId, Guid? refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether drillable layers pair may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDrillSpan(IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Inserts an drillable layers pair (before/after) the location (entity id) and reports success.
        /// </summary>
        IDrillSpan InsertDrillSpan(IDrillSpanData drillSpanData, Guid stackId, Guid? refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether an entity type may be moved (before/after) a location (entity id).
        /// </summary>
        bool CanMoveDrillSpan(DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Moves an instance to (before/after) the location (entity id) and reports success.
        /// </summary>
        void MoveDrillSpan(DrillSpanId drillSpanId, Guid refDrillSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be updated.
        /// </summary>
        bool CanUpdateDrillSpan(IDrillSpanData drillSpanData, Guid stackId);
        
        /// <summary>
        /// Updates an entity and reports success.
        /// </summary>
        void UpdateDrillSpan(IDrillSpanData drillSpanData, Guid stackId, object context = null);
        
        /// <summary>
        /// Determines whether an entity may be deleted.
        /// </summary>
        bool CanDeleteDrillSpan(DrillSpanId drillSpanId);

        /// <summary>
        /// Deletes an entity and reports success.
        /// </summary>
        void DeleteDrillSpan(DrillSpanId drillSpanId);

        /// <summary>
        /// Determines whether the drill span can be symmetric.
        /// </summary>
        bool CanDrillSpanBeSymmetric(DrillSpanId drillSpanId, out string reason);

        /// <summary>
        /// Gets the Drill Span Data.
        /// </summary>
        DrillSpanData GetDrillSpanData(DrillSpanId drillSpanId);

        #endregion MethodsRegion
    }
}
