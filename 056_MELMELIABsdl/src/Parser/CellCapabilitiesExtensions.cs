using System;

namespace MELMELIA.Bsdl.Parser
{
    internal static class CellCapabilitiesExtensions
    {
        /// <summary>
        /// Gets the type flags of this <see cref="CellCapabilities"/>.
        /// </summary>
        /// <param name="caps">The candidate <see cref="CellCapabilities"/> flags.</param>
        /// <returns>The flags within the type mask.</returns>
        public static CellCapabilities Type(this CellCapabilities caps)
        {
            // Strips every flag outside the type mask, so reset flags never leak into type
            // comparisons.
            return caps & CellCapabilities.TypeMask;
        }

        /// <summary>
        /// Gets the reset type flags of this <see cref="CellCapabilities"/>.
        /// </summary>
        /// <param name="caps">The candidate <see cref="CellCapabilities"/> flags.</param>
        /// <returns>The flags within the reset mask.</returns>
        public static CellCapabilities ResetType(this CellCapabilities caps)
        {
            // Keeps only the reset flags, so type flags never affect reset comparisons.
            return caps & CellCapabilities.ResetMask;
        }
    }
}
