using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for via spans in general and specific types of via spans.
    /// </summary>
    public interface IViaSpanEditor : IStackupEntityEditor
    {
        #region MethodsRegion
        // Common general
        /// <summary>
        /// Determines whether an entity type may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDefaultViaSpan(ViaSpanType? type, Guid stackId, Guid? refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Inserts an entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        IViaSpan InsertDefaultViaSpan(ViaSpanType? type, Guid stackId, Guid? refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertViaSpan(IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Inserts entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        IViaSpan InsertViaSpan(IViaSpanData viaSpanData, Guid stackId, Guid? refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether an entity type may be moved (before/after) a location (entity id).
        /// </summary>
        bool CanMoveViaSpan(ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Moves an instance to (before/after) the location (entity id) and reports success.
        /// </summary>
        void MoveViaSpan(ViaSpanId viaSpanId, Guid refViaSpanId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be updated.
        /// </summary>
        bool CanUpdateViaSpan(IViaSpanData viaSpanData, Guid stackId);
        
        /// <summary>
        /// Updates an entity and reports success.
        /// </summary>
        void UpdateViaSpan(IViaSpanData viaSpanData, Guid stackId, object context);
        
        /// <summary>
        /// Determines whether an entity may be deleted.
        /// </summary>
        bool CanDeleteViaSpan(ViaSpanId viaSpanId);

        /// <summary>
        /// Deletes an entity and reports success.
        /// </summary>
        void DeleteViaSpan(ViaSpanId viaSpanId);

        /// <summary>
        /// Determines whether the via span can be symmetric.
        /// </summary>
        bool CanViaSpanBeSymmetric(ViaSpanId viaSpanId, out string reason);

        /// <summary>
        /// Gets the Via Span Data.
        /// </summary>
        ViaSpanData GetViaSpanData(ViaSpanId viaSpanId);

        #endregion MethodsRegion
    }
}
