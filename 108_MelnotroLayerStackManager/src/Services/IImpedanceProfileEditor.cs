using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for impedance profiles in general and specific types of impedance profiles.
    /// </summary>
    public interface IImpedanceProfileEditor : IStackupEntityEditor
    {
        #region MethodsRegion
        // Common general
        /// <summary>
        /// Determines whether an entity type may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDefaultImpedanceProfile(ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Inserts an entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        IImpedanceProfile InsertDefaultImpedanceProfile(ImpedanceProfileType type, Guid? refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertImpedanceProfile(IImpedanceProfileData impedanceProfile, Guid? refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Inserts entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        IImpedanceProfile InsertImpedanceProfile(IImpedanceProfileData impedanceProfile, Guid? refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Determines whether an entity type may be moved (before/after) a location (entity id).
        /// </summary>
        bool CanMoveImpedanceProfile(Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Moves an instance to (before/after) the location (entity id) and reports success.
        /// </summary>
        void MoveImpedanceProfile(Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be updated.
        /// </summary>
        bool CanUpdateImpedanceProfile(IImpedanceProfileData impedanceProfileData);
        
        /// <summary>
        /// Updates an entity and reports success.
        /// </summary>
        void UpdateImpedanceProfile(IImpedanceProfileData impedanceProfile);
        
        /// <summary>
        /// Determines whether an entity may be deleted.
        /// </summary>
        bool CanDeleteImpedanceProfile(Guid impedanceProfileId);

        /// <summary>
        /// Deletes an entity and reports success.
        /// </summary>
        void DeleteImpedanceProfile(Guid impedanceProfileId);

        /// <summary>
        /// Determines whether an entity may be exported.
        /// </summary>
        bool CanExportImpedanceProfile(Guid impedanceProfileId);

        /// <summary>
        /// Exports an entity and reports success.
        /// </summary>
        void ExportImpedanceProfile(Guid impedanceProfileId, string solutionFullName);

        #endregion MethodsRegion
    }
}
