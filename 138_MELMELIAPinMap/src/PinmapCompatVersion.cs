using System;
using MELMELIA.Preamble;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// Available pinmap compatibility versions
    /// </summary>
    public sealed class PinmapCompatVersion : CompatVersion<PinmapCompatVersion>
    {
        /// <summary>
        /// The constructor is private, so the static properties below are the only instances; each
        /// value number rises with its version.
        /// </summary>
        private PinmapCompatVersion(uint value, Version version, string name, string description)
            : base(value, version, name, description)
        {
        }

        /// <summary>
        /// No compatibility version
        /// </summary>
        public static PinmapCompatVersion None { get; } = new PinmapCompatVersion(0, null, "None", "");

        /// <summary>
        /// Base compatibility version
        /// </summary>
        public static PinmapCompatVersion Base { get; } = new PinmapCompatVersion(1, new Version(1, 4, 0, 0), "Base", "");

        /// <summary>
        /// Adds any pinmap feature specific to XJLink2 to this pinmap.
        /// NB. Non XJLink2 pinmaps ignore XJLink2 specific items when parsing, so merely twiddling the first #option to
        /// XJLink2 will not corrupt to a non XJLink2 pinmap so long as the XJLink2 features are not depended upon by any
        /// PSL.
        /// </summary>
        public static PinmapCompatVersion XJLink2Mapping { get; } = new PinmapCompatVersion(2,
            new Version(2, 2, 103, 0), "XJLink2Mapping", "The pin mapping contains XJLink2 features");

        /// <summary>
        /// Adds the ability to set drive strength properties on the TDI driver
        /// </summary>
        public static PinmapCompatVersion TdiDriver { get; } = new PinmapCompatVersion(3,
            new Version(3, 2, 100, 0), "TdiDriver", "3.3 features");

        /// <summary>
        /// Allows pinmaps to reference external hardware peripheral pins
        /// </summary>
        public static PinmapCompatVersion ExternalPins { get; } = new PinmapCompatVersion(4,
            new Version(3, 2, 103, 0), "ExternalPins", "The pin mapping references pins on external hardware");

        /// <summary>
        /// Extends <see cref="XJLink2Mapping"/> to allow pinmaps to set safe step on XJLink2, allow pins to default to
        /// SWD on XJLink2 and set osc_clk_out on XJLink2
        /// </summary>
        public static PinmapCompatVersion SafeStepAndSwdPinsAndOscOutput { get; } = new PinmapCompatVersion(5,
            new Version(3, 10, 101, 0), "SafeStepAndSwdPinsAndOscOutput", "3.11 features");
    }
}
