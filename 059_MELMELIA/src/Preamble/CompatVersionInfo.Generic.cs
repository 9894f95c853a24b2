/*
 * Generic form of the compat version info that exposes the stored version as T and merges two
 * infos with equal versions by joining their sub-items.
 */
using System;
using System.Linq;

namespace MELMELIA.Preamble
{
    public class CompatVersionInfo<T> : CompatVersionInfo where T : CompatVersion
    {
        public new T CompatVersion => (T)base.CompatVersion;
        public CompatVersionInfo(CompatVersion<T> compatVersion, string description = null, params string[] subItems) : base(compatVersion, description, subItems) { }

        public override CompatVersionInfo Combine(CompatVersionInfo other)
        {
            // Only infos with equal versions can be combined; anything else throws
            // ArgumentException.
            if (!CompatVersion.Equals(other.CompatVersion))
                throw new ArgumentException("Incompatible CompatVersion instance", nameof(other));
            // The result keeps this instance's description and places this instance's sub-items
            // before those of other.
            return new CompatVersionInfo<T>((CompatVersion<T>)base.CompatVersion, Description, SubItems.Concat(other.SubItems).ToArray());
        }
    }
}
