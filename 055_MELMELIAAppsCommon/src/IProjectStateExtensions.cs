using System;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Extension methods for <see cref="IProjectState"/>
    /// </summary>
    public static class IProjectStateExtensions
    {
        /// <summary>
        /// Computes a file path as it would have been given to AddFile(s).
        /// </summary>
        public static string GetRelativeProjectFilename(this IProjectState state, string path)
        {
            return state.ProjectIo.Relativise(path);
        }

        /// <summary>
        /// Works out whether all of the variants are enabled 
        /// </summary>
        public static bool AreAllVariantsAvailable(this IProjectState state)
        {
            // True when the disabled list is empty, so any single disabled variant makes this
            // false.
            return !state.Preamble.RunnerConfig.DisabledVariants.Any();
        }

        /// <summary>
        /// Returns whether the given variant name is available,
        /// user controlled set (not excluded by library dependencies)
        /// </summary>
        public static bool IsVariantAvailable(this IProjectState state, string variant)
        {
            // Checks only the user-controlled disabled list; library dependencies are not
            // considered here.
            return !state.Preamble.RunnerConfig.DisabledVariants.Contains(variant);
        }

        /// <summary>
        /// Works out whether the root variant is enabled
        /// </summary>
        public static bool IsRootVariantAvailable(this IProjectState state)
        {
            return IsVariantAvailable(state, ProjectClasses.Variants.Variant.RootVariantName);
        }
    }
}
