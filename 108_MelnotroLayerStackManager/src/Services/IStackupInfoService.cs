using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Defines layer/stack information service.
    /// </summary>
    public interface IStackupInfoService
    {
        #region MethodsRegion
        /// <summary>
        /// Creates the layer stack information for the specified stack.
        /// </summary>
        /// <param name="stackup">The stackup.</param>
        /// <param name="stackId">The layer stack id.</param>
        ILayerStackInfo CreateLayerStackInfo(IStackup stackup, Guid stackId);
        /// <summary>
        /// Gets the name of the layer stack used for displaying. The list of sections depends on
        /// document associated with <paramref name="stackId"/>. 
        /// </summary>
        /// <param name="stackId">The layer stack id.</param>
        /// <returns>The name of the layer stack to be displayed in UI.</returns>
        string GetLayerStackDisplayName(Guid stackId, bool template = false);
        /// <summary>
        /// Returns the layer type id used by default for isolation layers.
        /// </summary>
        Guid GetDefaultIsolationLayerTypeId();
        /// <summary>
        /// Returns the layer type id used by default for isolation core layers, kept separate from
        /// the plain isolation default above.
        /// </summary>
        Guid GetDefaultIsolationCoreLayerTypeId();
        /// <summary>
        /// Gets the default layer material.
        /// </summary>
        /// <param name="stackup">The stackup.</param>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>The default material ref.</returns>
        IEntity GetDefaultLayerMaterial(IStackup stackup, LayerId layerId);
        /// <summary>
        /// Gets the default layer data.
        /// </summary>
        /// <param name="stackup">The stackup.</param>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>The default layer data.</returns>
        /// <exception cref="System.ArgumentNullException">stackup</exception>
        ILayerData GetDefaultLayerData(IStackup stackup, LayerId layerId);
        /// <summary>
        /// Gets the name of the layer automatically based on type.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <param name="stackId">The stack identifier.</param>
        /// <param name="positionBase">Name the two adjacent layers by position, e.g. &quot;top&quot; and &quot;bottom&quot;</param>
        /// <returns>The layer name depending on the layer position within the stack and/or other layer attributes</returns>
        string GetLayerAutoName(LayerId layerId, Guid? stackId = null, bool positionBase = false);
        /// <summary>
        /// Gets the name of the layer for display.
        /// </summary>
        /// <param name="layerId">The layer identifier.</param>
        /// <returns>The layer name</returns>
        string GetLayerDisplayName(LayerId layerId);
        /// <summary>
        /// Gets the name of the layer to be show when part of shared layers
        /// </summary>
        string GetSharedLayerName(LayerId layerId, Guid? stackId);

        /// <summary>
        /// Gets the available via span types for the specified stack.
        /// </summary>
        /// <param name="stackId">The stack identifier.</param>
        IEnumerable<ViaSpanType> GetAvailableViaSpanTypesForStack(Guid stackId);
        /// <summary>
        /// Gets the available start/stop layers for the specified stack.
        /// </summary>
        /// <param name="stackId">The stack identifier.</param>
        IEnumerable<ILayer> GetAvailableViaSpanStartStopLayersForStack(Guid stackId);
        /// <summary>
        /// Gets the name of the via span automatically.
        /// </summary>
        /// <param name="viaSpanId">The via span identifier.</param>
        /// <param name="autoNameType">The via span auto-name type; the default is Full.</param>
        /// <returns>The via span name depending on the position in the stack or start/stop layers</returns>
        string GetViaSpanAutoName(ViaSpanId viaSpanId, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Full);
        /// <summary>
        /// Gets the name of the via span automatically.
        /// </summary>
        /// <param name="viaSpan">The via span data.</param>
        /// <param name="autoNameType">The via span auto-name type; the default is Full.</param>
        /// <returns>The via span name depending on the position in the stack or start/stop layers</returns>
        string GetViaSpanAutoName(Guid stackId, IViaSpanData viaSpan, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Full);
        /// <summary>
        /// Gets the name of the via span for display.
        /// </summary>
        /// <param name="viaSpanId">The via span identifier.</param>
        /// <returns>The via span name</returns>
        string GetViaSpanDisplayName(ViaSpanId viaSpanId);
        /// <summary>
        /// Gets the available drill span types for the specified stack.
        /// </summary>
        /// <param name="stackId">The layer stack id.</param>
        IEnumerable<DrillSpanType> GetAvailableDrillSpanTypesForStack(Guid stackId);
        /// <summary>
        /// Gets the available start/stop layers for the specified stack.
        /// </summary>
        /// <param name="stackId">The stack identifier.</param>
        IEnumerable<ILayer> GetAvailableDrillSpanStartStopLayersForStack(Guid stackId);
        /// <summary>
        /// Gets the name of the drill span based on the stack.
        /// </summary>
        /// <param name="drillSpanId">The drill span identifier.</param>
        /// <param name="autoNameType">The drill span auto-name type; the default is Full.</param>
        /// <returns>The drill span name depending on the position in the stack or start/stop layers</returns>
        string GetDrillSpanAutoName(DrillSpanId drillSpanId, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Full);
        /// <summary>
        /// Gets the name of the drill span based on the stack.
        /// </summary>
        /// <param name="drillSpan">The drill span data.</param>
        /// <param name="autoNameType">The drill span auto-name type; the default is Full.</param>
        /// <returns>The drill span name depending on the position in the stack or start/stop layers</returns>
        string GetDrillSpanAutoName(Guid stackId, IDrillSpanData drillSpan, LayerSpanAutoNameType autoNameType = LayerSpanAutoNameType.Full);
        /// <summary>
        /// Gets the name of the drill span for display.
        /// </summary>
        /// <param name="drillSpanId">The drill span identifier.</param>
        /// <returns>The drill span name</returns>
        string GetDrillSpanDisplayName(DrillSpanId drillSpanId);
        /// <summary>
        /// Gets the name of the impedance profile based on the stack.
        /// </summary>
        /// <param name="impedanceProfileId">The impedance profile identifier.</param>
        /// <returns>The impedance profile name depending on the position in the stack or start/stop layers</returns>
        string GetImpedanceProfileAutoName(Guid impedanceProfileId);
        /// <summary>
        /// Gets the name of the impedance profile for display.
        /// </summary>
        /// <param name="impedanceProfileId">The impedance profile identifier.</param>
        /// <returns>The impedance profile name</returns>
        string GetImpedanceProfileDisplayName(Guid impedanceProfileId);
        /// <summary>
        /// Determines whether and returns all available top referencing layers for the transmission line.
        /// </summary>
        IEnumerable<ILayer> GetAvailableTopReferenceLayers(TransmissionLineId transmissionLineId);
        /// <summary>
        /// Determines whether and returns all available bottom referencing layers for the transmission line.
        /// </summary>
        IEnumerable<ILayer> GetAvailableBottomReferenceLayers(TransmissionLineId transmissionLineId);
        /// <summary>
        /// Determines whether and returns all available calculation modes for the transmission line.
        /// </summary>
        IEnumerable<TLCalculationMode> GetAvailableCalculationModes(TransmissionLineId transmissionLineId);
        /// <summary>
        /// Gets the default transmission line data.
        /// </summary>
        ITransmissionLineData GetDefaultTransmissionLineData(TransmissionLineId transmissionLineId);
        /// <summary>
        /// Determines whether and returns the coated layer for the transmission line.
        /// </summary>
        ILayer GetAvailableCoatedLayer(TransmissionLineId transmissionLineId);
        #endregion MethodsRegion
    }
}
