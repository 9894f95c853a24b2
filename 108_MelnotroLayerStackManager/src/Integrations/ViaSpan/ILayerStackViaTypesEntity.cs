using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;

namespace Melnotro.LayerStackManager.Integrations.ViaSpan
{
    /// <summary>
    /// Add support for Via Span in a Layer Stack.
    /// </summary>
    public interface ILayerStackViaTypesEntity : ILayerStackEntity
    {
        /// <summary>
        /// Indicates if this Layer Stack row is the row selected for Via Span type selection.
        /// </summary>
        bool IsViaSpanSelected { get; }
        /// <summary>
        /// Name and CanEdit are read-write here, unlike the selection flag above, so a row
        /// implementation must accept assignment.
        /// </summary>
        string Name { get; set; }
        bool CanEdit { get; set; }
        /// <summary>
        /// The chosen type is expected to be one of AvailableViaTypes. Nothing in this contract
        /// enforces that.
        /// </summary>
        ViaSpanType ViaType { get; set; }
        /// <summary>
        /// list of valid via type for this layer stack
        /// from external integration
        /// </summary>
        ViaSpanItem[] AvailableViaTypes { get; }
        /// <summary>
        /// available start/stop layers.
        /// Start/Stop layers can be updated.
        /// </summary>
        ConductiveLayerItem[] AvailableViaSpanStartStopLayers { get; }
        /// <summary>
        /// Gets or sets the starting layer id.
        /// </summary>
        Guid? StartLayerId { get; set; }
        /// <summary>
        /// Gets or sets the ending layer id.
        /// </summary>
        Guid? StopLayerId { get; set; }
        /// <summary>
        /// Gets or sets if the via span is symmetric.
        /// </summary>
        bool IsSymmetric { get; set; }
        /// <summary>
        /// Indicates whether the definition of a symmetric via span can be legal.
        /// </summary>
        bool CanBeSymmetric { get; set; }
        /// <summary>
        ///  Gets or sets a reason why the definition of a symmetric via span can be not legal.
        /// </summary>
        string CanNotBeSymmetricReason { get; set; }
        /// <summary>
        /// This is read-only. Results come from the implementation, not from callers, and may
        /// change when ViaType, the start/stop layers or symmetry change.
        /// </summary>
        IValidationResult ViaSpanValidationResults { get; }
    }
}
