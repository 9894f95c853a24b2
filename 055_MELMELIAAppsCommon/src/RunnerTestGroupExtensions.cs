/*
 * Helpers over RunnerTestGroup. Appending a test function returns a modified group. Two checks on
 * the group's variant profiles decide whether it runs in the root variant and whether a variant
 * icon is shown.
 */
using System;
using System.Linq;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon
{
	public static class RunnerTestGroupExtensions
	{
		public static RunnerTestGroup AppendFunction(this RunnerTestGroup group, RunnerTestFunction function, bool checkNames = false)
		{
			RunnerTestGroup result = group.Modify(name: null,
			                                      functions: group.Functions.Append(function),
			                                      variantProfiles: null);

			if (!checkNames)
			{
				return result;
			}

			return result.ReplaceDuplicateNames();
		}

		public static bool ShouldRunInRoot(this RunnerTestGroup group)
		{
			// A group with no variant profiles runs in the root variant.
			if (group.VariantProfiles == null)
			{
				return true;
			}
			
			return group.VariantProfiles.ContainsKey(Variant.RootVariantName);
		}

		public static bool ShouldShowVariantIcon(this RunnerTestGroup group, int projectVariantCount)
		{
			if ((group.VariantProfiles == null) || (projectVariantCount == 0))
			{
				return false;
			}

			// With 3 project variants, a group with profiles for 2 shows the icon; with profiles
			// for 4, it shows only if the profile values differ.
			return (group.VariantProfiles.Count <= projectVariantCount)
			       || (group.VariantProfiles.Values.Distinct().Count() > 1);
		}
	}
}
