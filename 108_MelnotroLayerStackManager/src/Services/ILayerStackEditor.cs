using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for a layer stack.
    /// </summary>
    public interface ILayerStackEditor : IStackupEntityEditor
    {
        #region MethodsRegion
        // Common general
        /// <summary>
        /// Determines whether an entity type may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDefaultStack(Guid? refStackId, bool insertBefore);

        /// <summary>
        /// Inserts a layer stack with default config (layer count = 0)
        /// </summary>
        ILayerStack InsertDefaultStack(Guid? refStackId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertStack(ILayerStackData layerStackData, Guid? refStackId, bool insertBefore);

        /// <summary>
        /// Inserts entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        ILayerStack InsertStack(ILayerStackData layerStackData, Guid? refStackId, bool insertBefore);
        
        /// <summary>
        /// Determines whether an entity type may be moved (before/after) a location (entity id).
        /// </summary>
        bool CanMoveStack(Guid stackId, Guid refStackId, bool insertBefore);

        /// <summary>
        /// Moves an instance to (before/after) the location (entity id) and reports success.
        /// </summary>
        void MoveStack(Guid stackId, Guid refStackId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be updated.
        /// </summary>
        bool CanUpdateStack(ILayerStackData layerStackData);
        
        /// <summary>
        /// Updates an entity and reports success.
        /// </summary>
        void UpdateStack(ILayerStackData layerStackData);

        /// <summary>
        /// Determines whether an entity may be deleted.
        /// </summary>
        bool CanDeleteStack(Guid stackId);

        /// <summary>
        /// Deletes an entity and reports success.
        /// </summary>
        void DeleteStack(Guid stackId);

        #endregion MethodsRegion
    }
}
