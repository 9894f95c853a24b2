/*
 * Answers structural questions about one layer stack. It exposes grouped layer lists (outer, main,
 * electric, isolation, core and master), the named boundary layers from top surface to bottom
 * surface, and summed thicknesses. It also offers queries for lookup, spans, distances, nearest
 * layers, master-layer symmetry and validity. Stack points back to the stack, which in turn
 * exposes this object through ILayerStack.LayerStackInfo. Most lookups take a nullable Guid, so a
 * missing id can be passed without a separate check.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using System.Collections.Generic;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;

    public interface ILayerStackInfo
    {
        ILayerStack Stack { get; }

        Boolean IsSymmetric { get; }
        /// <summary>
        /// AllLayers, MasterLayers and Layers are three separate views of the same stack, and each
        /// is read-only.
        /// </summary>
        IReadOnlyList<ILayer> AllLayers { get; }
        IReadOnlyList<ILayer> MasterLayers { get; }
        IReadOnlyList<ILayer> Layers { get; }
        IReadOnlyList<ILayer> TopOuterLayers { get; }
        IReadOnlyList<ILayer> MainLayers { get; }
        IReadOnlyList<ILayer> BotOuterLayers { get; }
        IReadOnlyList<ILayer> ElectricLayers { get; }
        IReadOnlyList<ILayer> ElectricLayersInfo { get; }
        IReadOnlyList<ILayer> InnerElectricLayers { get; }
        IReadOnlyList<ILayer> IsolationLayers { get; }
        IReadOnlyList<ILayer> IsolationLayersInfo { get; }
        IReadOnlyList<ILayer> CoreLayers { get; }
        /// <summary>Summed thickness of the electric, the isolation and all enabled layers.</summary>
        LengthValue           ElectricLayersThickness { get; }
        LengthValue           IsolationLayersThickness { get; }
        LengthValue           TotalThickness { get; }
        /// <summary>
        /// The single boundary layers are declared top to bottom by name: surface, finish, overlay,
        /// solder mask, then the first main and electric layers. The inner electric ends follow,
        /// and the bottom group mirrors the top.
        /// </summary>
        ILayer                TopSurfaceLayer { get; }
        ILayer                TopSurfaceFinishLayer { get; }
        ILayer                TopOverlayLayer { get; }
        ILayer                TopSolderMaskLayer { get; }
        ILayer                FirstMainLayer { get; }
        ILayer                TopElectricLayer { get; }
        ILayer                FirstInnerElectricLayer { get; }
        ILayer                LastInnerElectricLayer { get; }
        ILayer                BotElectricLayer { get; }
        ILayer                LastMainLayer { get; }
        ILayer                BotSolderMaskLayer { get; }
        ILayer                BotOverlayLayer { get; }
        ILayer                BotSurfaceLayer { get; }
        ILayer                BotSurfaceFinishLayer { get; }
        /// <summary>
        /// Master-list counterparts of the outer, main and electric groups, together with the two
        /// electric layers at the ends of the master list.
        /// </summary>
        IReadOnlyList<ILayer> TopOuterMasterLayers { get; }
        IReadOnlyList<ILayer> MainMasterLayers { get; }
        IReadOnlyList<ILayer> BotOuterMasterLayers { get; }
        IReadOnlyList<ILayer> ElectricMasterLayers { get; }
        ILayer                TopElectricMasterLayer { get; }
        ILayer                BotElectricMasterLayer { get; }
        /// <summary>
        /// The mid index is given both as an int and as a double, and only the double can hold a
        /// fractional position between two master layers.
        /// </summary>
        int                   MasterStackMidIndex { get; }
        double                MasterStackMidIndexDbl { get; }
        ILayer                MasterStackMidLayer { get; }
        /// <summary>
        /// Ordering and symmetry each come as a Boolean check plus an enumeration of error objects,
        /// so a caller can test first and fetch the details afterwards.
        /// </summary>
        Boolean               IsValidLayerOrdering { get; }
        IEnumerable<ILayerOrderingError> GetLayerOrderingErrors();
        Boolean IsValidLayerSymmetry { get; }
        IEnumerable<ILayerSymmetryError> GetLayerSymmetryErrors();
        /// <summary>
        /// includeDisabled defaults to false in every lookup that has it, so disabled layers are
        /// counted only when a caller passes true.
        /// </summary>
        ILayer GetLayer(Guid? layerId, Boolean includeDisabled = false);
        ILayer GetSymmetricLayer(Guid? layerId, Boolean includeDisabled = false);
        /// <summary>
        /// Two overloads, one taking an id and one taking a layer object, with the same flag
        /// default.
        /// </summary>
        Boolean HasLayer(Guid? layerId, Boolean includeDisabled = false);
        Boolean HasLayer(ILayer layer, Boolean includeDisabled = false);
        /// <summary>
        /// Each span query accepts either an ILayerSpanData or its two end ids as separate nullable
        /// Guids.
        /// </summary>
        IEnumerable<ILayer> GetSpanningLayers(ILayerSpanData layerSpan, Boolean includeDisabled = false);
        IEnumerable<ILayer> GetSpanningLayers(Guid? startLayerId, Guid? stopLayerId, Boolean includeDisabled = false);
        IEnumerable<ILayer> GetLayersBetween(ILayerSpanData layerSpan, Boolean includeDisabled = false);
        IEnumerable<ILayer> GetLayersBetween(Guid? startLayerId, Guid? stopLayerId, Boolean includeDisabled = false);
        /// <summary>
        /// The electric-layer predicates take only a nullable id and have no includeDisabled flag.
        /// </summary>
        Boolean IsElectricLayer(Guid? layerId);
        Boolean IsOuterElectricLayer(Guid? layerId);
        Boolean IsInnerElectricLayer(Guid? layerId);
        /// <summary>
        /// Results are nullable ints, so the type leaves room for a call that yields no distance.
        /// </summary>
        Int32? GetDistanceBetweenLayers(Guid? layer0Id, Guid? layer1Id);
        int? GetMinDistanceToOuterElectricLayer(Guid? layerId);
        /// <summary>
        /// reverseOrdering defaults to false in all three nearest-layer searches, so the other
        /// direction is used only when a caller passes true.
        /// </summary>
        ILayer GetNearestOuterElectricLayer(Guid? layerId, bool reverseOrdering = false);
        ILayer GetNearestElectricLayer(Guid? layerId, bool reverseOrdering = false);
        ILayer GetNearestInnerElectricLayer(Guid? layerId, bool reverseOrdering = false);
        /// <summary>
        /// Every master index here is an Int32?. The result of GetMasterLayerIndex can therefore be
        /// fed straight into GetSymmetricMasterLayerIndex or GetSymmetricMasterLayer, even when it
        /// is null.
        /// </summary>
        Int32? GetMasterLayerIndex(ILayer layer);
        Int32? GetMasterLayerIndex(Guid? layerId);
        Int32? GetSymmetricMasterLayerIndex(Int32? masterLayerIndex);
        Int32? GetSymmetricMasterLayerIndex(Guid? layerId);
        ILayer GetSymmetricMasterLayer(Int32? masterLayerIndex);
        ILayer GetSymmetricMasterLayer(Guid? layerId);
        ILayerSpanData GetSymmetricMasterLayerSpan(ILayerSpanData layerSpan);
        IEnumerable<ILayer> GetSpanningMasterLayers(ILayerSpanData layerSpan);
        IEnumerable<ILayer> GetSpanningMasterLayers(Guid? startLayerId, Guid? stopLayerId);
        IEnumerable<ILayer> GetMasterLayersBetween(ILayerSpanData layerSpan);
        IEnumerable<ILayer> GetMasterLayersBetween(Guid? startLayerId, Guid? stopLayerId);
        /// <summary>
        /// These take ILayerSpanData, so via-span data, which extends it, can be passed in
        /// directly.
        /// </summary>
        Boolean AreLayerSpansOverlapped(ILayerSpanData layerSpan0, ILayerSpanData layerSpan1);
        Boolean IsLayerSpanCrossingLineOfSymmetry(ILayerSpanData layerSpan);
        /// <summary>
        /// Layer-type metadata: the types that are available anywhere in this stack, and the types
        /// compatible with one existing layer, whose id here is not nullable.
        /// </summary>
        IEnumerable<ITypeMetadata> GetAvailableLayerTypesForStack();
        IEnumerable<ITypeMetadata> GetCompatibleLayerTypesForLayer(Guid layerId);
        void CollectInfo();
    }
}
