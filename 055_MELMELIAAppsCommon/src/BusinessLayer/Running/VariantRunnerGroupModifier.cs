/*
 * For one variant name fixed at construction, decides whether a test group runs and under which
 * profile. It returns the group itself, a modified group resolved against the project, or
 * RunnerTestGroup.Null.
 */
using System;

using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>
    /// Modifies RunnerTestGroup depending on the current variant.
    ///
    /// If VariantName is null or empty it represents running against the root of the project (RunnerTestGroup.Null means the group will not be run).
    /// </summary>
    public class VariantRunnerGroupModifier
    {
        private readonly Project m_project;

        public string VariantName { get; }

        public static VariantRunnerGroupModifier ForRoot(Project project)
        {
            return new VariantRunnerGroupModifier(project, variantName: null);
        }

        public VariantRunnerGroupModifier(Project project, string variantName)
        {
            m_project = project ?? throw new ArgumentNullException(nameof(project));
            this.VariantName = variantName;
        }

        public RunnerTestGroup ModifyForCurrentVariant(RunnerTestGroup group)
        {
            // At the root, a group allowed there keeps its profile unless VariantProfiles has an
            // entry for the root variant name, which then replaces it.
            if (string.IsNullOrEmpty(VariantName))
            {
                if (group.ShouldRunInRoot())
                {
                    if (group.VariantProfiles?.TryGetValue(Variant.RootVariantName, out var rootProfile) ?? false)
                        return ChangeProfile(group, rootProfile);

                    return group;
                }
                else
                {
                    return RunnerTestGroup.Null;
                }
            }

            return ModifyGroupForVariant(VariantName, group);
        }

        /// <summary>
        /// Under a named variant the group runs only if VariantProfiles lists that name. A null or
        /// missing map gives RunnerTestGroup.Null.
        /// </summary>
        private RunnerTestGroup ModifyGroupForVariant(string variantName, RunnerTestGroup group)
        {
            if (group.VariantProfiles?.TryGetValue(variantName, out var variantProfile) ?? false)
                return ChangeProfile(group, variantProfile);

            return RunnerTestGroup.Null;
        }

        private RunnerTestGroup ChangeProfile(RunnerTestGroup group, string newProfile)
        {
            // When the profile already matches, the same instance is returned without resolving it
            // again. Otherwise the modified group is resolved against the project before it is
            // returned.
            if (group.ProfileName == newProfile)
                return group;

            var newGroup = group.Modify(profile: newProfile);
            newGroup.Resolve(m_project);
            return newGroup;
        }
    }
}
