/*
 * Common base of the drill-span, impedance and stack-up entities. It covers validation, layer
 * counts and thicknesses, the roughness model and its factors, the stack name, symmetry and
 * compliance, and the printed, rigid-flex and flex flags.
 */
namespace Melnotro.LayerStackManager.Integrations
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Validation;

    public interface ILayerStackEntity : ILayerStackManagerEntity
    {
        IValidationResult ValidationResult { get; }
        Int32? ElectricLayersCount { get; }
        Int32? IsolationLayersCount { get; }
                
        /// <summary>
        /// These are nullable here, unlike the same thicknesses on ILayerStackInfo, which are plain
        /// LengthValue.
        /// </summary>
        LengthValue? TotalThickness { get; }
        LengthValue? ElectricLayersThickness { get; }
        LengthValue? IsolationLayersThickness { get; }

        RoughnessModelType RoughnessModelType { get; set; }
        LengthValue RoughnessFactorModelSR { get; set; } 
        RelativePercentValue RoughnessFactorModelRF { get; set; }

        string StackName { get; set; }
        Boolean StackSymmetry { get; set; }
        Boolean LibraryCompliance { get; set; }

        Boolean IsPrinted { get; }
        Boolean IsRigidFlex { get; }
        /// <summary>
        /// IsFlex can be set, while IsPrinted and IsRigidFlex are read-only.
        /// </summary>
        Boolean IsFlex { get; set; }

        Boolean IsLayerStackSelected { get; }
    }
}
