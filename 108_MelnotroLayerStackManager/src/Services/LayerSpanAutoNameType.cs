using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Specifies auto-naming of layer spans such as via, drill, laser, etc.
    /// </summary>
    public enum LayerSpanAutoNameType
    {
        /// <summary>
        /// Auto-generate the complete name of the layer span (default).
        /// </summary>
        Full,
        /// <summary>
        /// Auto-generate only the normal part of the name for mirrored layer spans; otherwise, same as Full.
        /// </summary>
        NormalPart,
        /// <summary>
        /// Auto-generate only the mirrored part of mirrored span names; otherwise empty.
        /// </summary>
        MirroredPart,

        // The other names the callers use for the same choices.
        Default = Full,
        Span = NormalPart,
        Individual = NormalPart,
        OriginalStackup = NormalPart,
        ViaSpan = NormalPart,
        SymmetricSpan = MirroredPart,
        Symmetrical = MirroredPart,
        MirroredStackup = MirroredPart,
    }
}
