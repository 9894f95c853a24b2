using Melnotro.Data.Dimensional;
using System;

namespace Melnotro.LayerStackManager
{
    /// <summary>
    /// Read-only view of an impedance profile. Tolerance is a relative percentage around the
    /// Impedance value.
    /// </summary>
    public interface IImpedanceProfileData
    {
        Guid Id { get; }

        /// <summary>
        /// CustomName is what the user entered. AutoName is the name generated for the profile.
        /// </summary>
        string CustomName { get; }
        string AutoName { get; }

        ImpedanceProfileType Type { get; }

        ElectricResistanceValue Impedance { get; }
        RelativePercentValue Tolerance { get; }
    }

    /// <summary>
    /// Unspecified is the first member, so it is the default value of this enum.
    /// </summary>
    public enum DrillSpanType
    {
        Unspecified,
        BackDrill,

        // Other names the callers use for the same values.
        Regular = Unspecified,
        Plated = Unspecified,
        Through = Unspecified,
        Backdrill = BackDrill,
        Laser = Unspecified,
        Buried = Unspecified,
        Constant = Unspecified,
    }

    /// <summary>
    /// Read-only data for a drill span over a range of layers, adding an id, names, a type and a
    /// symmetry flag.
    /// </summary>
    public interface IDrillSpanData : ILayerSpanData
    {
        Guid Id { get; }

        string CustomName { get; }
        string AutoName { get; }

        DrillSpanType Type { get; }

        bool IsSymmetric { get; }
    }

    /// <summary>
    /// Runtime drill span that adds a persisted path id and layer counts to the span data.
    /// </summary>
    public interface IDrillSpan : IDrillSpanData, ILayerSpanData
    {
        // A unique id used to identify persisted drill span path
        DrillSpanId DrillSpanId { get; }

        // Number of layer(all layer types) in the drill span path. The number of layers in the stackup: 2 for thru-via, 3 for buried thru-via, etc. Null for padstacks.
        int? LayerSpanLength { get; }
        // Number of electric layers in the drill span path. The number of electric layers in the stackup: 2 for thru-via, 3 for buried thru-via, etc.  Null for padstacks.
        int? ElectricLayerSpanLength { get; }
    }
}
