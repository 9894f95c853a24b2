/*
 * The stored stack-up as a whole. It holds its type, symmetry and compliance flags, and a
 * roughness model with its two factors. It also holds Guid-keyed stacks, impedance profiles,
 * branches and stack templates, plus transmission lines keyed by TransmissionLineId.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Collections;

    public interface IStackupData
    {
        /// <summary>
        /// StackupType has many aliases, but only Standard, Printed, Reverse and System are
        /// distinct values; Mirrored equals Reverse, and Flex or IC equal Printed.
        /// </summary>
        StackupType                                         Type { get; }
        /// <summary>Symmetry and library compliance of the stack-up as a whole (its main stack).</summary>
        Boolean                                             IsSymmetric { get; }
        Boolean                                             LibraryCompliance { get; }
        /// <summary>
        /// In RoughnessModelType, None equals NoRoughness, while GroundedPlanesRoughness is a
        /// seventh value that follows HurayBracken.
        /// </summary>
        RoughnessModelType                                  RoughnessModelType { get; }
        LengthValue                                         RoughnessFactorModelSR { get; } 
        RelativePercentValue                                RoughnessFactorModelRF { get; } 
        IReadOnlyHashedList<Guid, ILayerStackData>          Stacks { get; }
        IReadOnlyHashedList<Guid, IImpedanceProfileData>    ImpedanceProfiles  { get; }
        IReadOnlyHashedList<Guid, IBranchData>              Branches { get; }
        /// <summary>
        /// Templates reuse ILayerStackData, so a template stack has exactly the same shape as a
        /// regular stack.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayerStackData>          StackTemplates { get; }
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> TransmissionLines { get; }
    }
}
