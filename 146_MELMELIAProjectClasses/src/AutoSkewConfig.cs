using System;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Skew settings for a project; the chosen values decide the lowest file compatibility version
    /// needed.
    /// </summary>
    public class AutoSkewConfig : IEquatable<AutoSkewConfig>
    {
        /// <summary>
        /// <see langword="true"/> if automatic skew calculation for
        /// IO instructions is enabled. <see langword="false"/>
        /// otherwise
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Manual skew overrides applied to the project
        /// </summary>
        public SkewOverrideCollection Overrides { get; }

        /// <summary>
        /// Instance of <see cref="AutoSkewConfig"/> with preset defaults.
        /// Automatic skew is enabled, overrides are empty
        /// </summary>
        public static AutoSkewConfig Default { get; } = new AutoSkewConfig();

        /// <summary>
        /// We only want to force a version update, if we specifically
        /// *need* to force a version update. This is true when there are specific
        /// manual skew overrides or automatic skew is disabled. In all other cases,
        /// it is safe to update to a lower version.
        /// </summary>
        public CompatVersionInfo<ProjectCompatVersion> CompatVersion
        {
            get
            {
                // Overrides are checked first, so any override needs AutoSkewOverrides even when
                // automatic skew is also disabled.
                if (Overrides.Count > 0)
                {
                    return ProjectCompatVersion.AutoSkewOverrides.ToInfo();
                }
                else if (Enabled == false)
                {
                    return ProjectCompatVersion.AutoSkew.ToInfo();
                }
                else
                {
                    return ProjectCompatVersion.Base.ToInfo();
                }
            }
        }

        public AutoSkewConfig(bool enabled = true, SkewOverrideCollection overrides = null)
        {
            Enabled = enabled;
            // A null overrides argument becomes an empty collection, so Overrides is never null
            // and Equals and CompatVersion can use it directly.
            Overrides = overrides ?? new SkewOverrideCollection();
        }

        public bool Equals(AutoSkewConfig other)
        {
            if (other is null)
            {
                return false;
            }

            return Enabled == other.Enabled
                && Overrides.Equals(other.Overrides);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AutoSkewConfig);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Enabled, Overrides);
        }
    }
}
