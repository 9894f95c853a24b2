using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Adapters;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for layers in general and specific types of layers.
    /// </summary>
    public interface ILayerEditor : IStackupEntityEditor
    {
        #region MethodsRegion
        // Common general
        /// <summary>
        /// Determines whether an entity type may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore);

        /// <summary>
        /// Inserts multiple instances of an entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        ILayer BatchInsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore, InsertOptions? options = null);

        /// <summary>
        /// Inserts an instance of an entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        ILayer InsertDefaultLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId, bool insertBefore);
        
        /// <summary>
        /// Determines whether entity may be inserted (before/after) a location (entity id).
        /// </summary>
        bool CanInsertLayer(ILayerData layerData, Guid stackId, Guid? refLayerId, bool insertBefore);
        
        /// <summary>
        /// Inserts entity type (before/after) the location (entity id) and reports success.
        /// </summary>
        ILayer InsertLayer(ILayerData layerData, Guid stackId, Guid? refLayerId, bool insertBefore);
        
        /// <summary>
        /// Determine whether layer can be inserted with intelligence
        /// </summary>
        bool CanIntelliAddLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId);

        /// <summary>
        /// Intelligent adding of layer with additional layers added if needed
        /// </summary>
        ILayer IntelliAddLayer(Guid layerTypeId, Guid stackId, Guid? refLayerId);

        /// <summary>
        /// Determines whether an entity type may be moved (before/after) a location (entity id).
        /// </summary>
        bool CanMoveLayer(LayerId layerId, Guid refLayerId, bool insertBefore);
        
        /// <summary>
        /// Moves an instance to (before/after) the location (entity id) and reports success.
        /// </summary>
        void MoveLayer(LayerId layerId, Guid refLayerId, bool insertBefore);
        
        /// <summary>
        /// Determines whether an entity type may be moved up a single position in its stack.
        /// </summary>
        bool CanMoveLayerOnePositionUp(LayerId layerId);
        
        /// <summary>
        /// Moves an instance up a single position in its stack.
        /// </summary>
        void MoveLayerOnePositionUp(LayerId layerId);
        
        /// <summary>
        /// Determines whether an entity type may be moved down a single position in its stack.
        /// </summary>
        bool CanMoveLayerOnePositionDown(LayerId layerId);
        
        /// <summary>
        /// Moves an instance down a single position in its stack.
        /// </summary>
        void MoveLayerOnePositionDown(LayerId layerId);


        /// <summary>
        /// Determine whether layer can be moved up with intelligence
        /// </summary>
        bool CanIntelliMoveLayerUp(LayerId layerId);
        /// <summary>
        /// Move layer up with intelligence
        /// Intelligently adds/removes accompanied adhesive/prepreg/core layers
        /// </summary>
        void IntelliMoveLayerUp(LayerId layerId);

        /// <summary>
        /// Determine whether layer can be moved down with intelligence
        /// </summary>
        bool CanIntelliMoveLayerDown(LayerId layerId);
        /// <summary>
        /// Move layer down with intelligence
        /// Intelligently adds/removes accompanied adhesive/prepreg/core layers
        /// </summary>
        void IntelliMoveLayerDown(LayerId layerId);
        
        /// <summary>
        /// Determines whether a property may be edited.
        /// </summary>
        bool CanEditProperty(LayerId layerId, PropertyId propertyId);
        
        /// <summary>
        /// Updates an entity and reports success.
        /// </summary>
        /// <param name="layerData">The layer data.</param>
        /// <param name="stackId">The stack identifier.</param>
        /// <param name="config">The configuration delegate of the editor settings.</param>
        void UpdateLayer(ILayerData layerData, Guid stackId, Action<EditorSettings> config = null);
        
        /// <summary>
        /// Determines whether an entity may be deleted.
        /// </summary>
        bool CanDeleteLayer(LayerId layerId);

        /// <summary>
        /// Deletes an entity and reports success.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="config">The configuration delegate of the editor settings.</param>
        void DeleteLayer(LayerId layerId, Action<EditorSettings> config = null);

        /// <summary>
        /// Gets the layer data.
        /// </summary>
        LayerData GetLayerData(LayerId layerId);
        /// <summary>
        /// Returns a list of modified layer properties. 
        /// </summary>
        /// <param name="layerId">The layer id.</param>
        IEnumerable<string> GetModifiedLayerProperties(LayerId layerId);
        #endregion MethodsRegion

        /// <summary>
        /// Determines whether this instance [can edit layer material property] the specified selected layer identifier.
        /// </summary>
        /// <param name="selectedLayerId">The selected layer identifier.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can edit layer material property] the specified selected layer identifier; otherwise, <c>false</c>.
        /// </returns>
        bool CanEditLayerMaterialProperty(LayerId selectedLayerId);

        /// <summary>
        /// Edits the layer material property.
        /// </summary>
        /// <param name="selectedLayerId">The layer identifier.</param>
        /// <param name="materialId">The material identifier.</param>
        void EditLayerMaterialProperty(LayerId selectedLayerId, Guid materialId);

        /// <summary>
        /// Inserts multiple layers depending on the typeId and inserts it to specific section.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        /// <param name="sectionId">The section identifier.</param>
        /// <param name="insertOptions">The insert options enum indicating what way the sections should be inserted in different places.</param>
        /// <returns>The stack identifier object.</returns>
        Guid? InsertLayersWithStackToSection(Guid typeId, BranchSectionId sectionId, InsertOptions insertOptions);
    }
}
