/*
 * One drill span exposed for editing: selection state, name, start and stop layers, symmetry flags
 * with a reason text, validation results, and the conductive layers it may start or stop on.
 */
namespace Melnotro.LayerStackManager.Integrations.DrillSpan
{
    using System;
    using Melnotro.Infrastructure.Validation;
    using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;

    public interface ILayerStackDrillSpanEntity : ILayerStackEntity
    {
        bool IsDrillSpanSelected { get; }
        string Name { get; set; }
        Guid? StartLayerId { get; set; }
        Guid? StopLayerId { get; set; }
        Boolean IsSymmetric { get; set; }
        Boolean CanBeSymmetric { get; set; }
        String CanNotBeSymmetricReason { get; set; }
        IValidationResult DrillSpanValidationResults { get; }
        ConductiveLayerItem[] AvailableDrillSpanStartStopLayers { get; }
    }
}
