using System.Collections.Generic;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Provides query operations for variants and/or profiles, including business logic e.g.
	/// whether profiles are mandatory or not, resulting in synthetic selection options
	/// being presented in the UI.
	/// </summary>
	public interface IVariantQueryService
	{
		/// <summary>
		/// AnyVariants and AnyProfiles allow a quick check without enumerating the lists.
		/// </summary>
		bool AnyVariants { get; }

		IEnumerable<string> VariantNames { get; }

		IEnumerable<Variant> Variants { get; }

		bool AnyProfiles { get; }

		IEnumerable<string> ProfileNames { get; }

		/// <summary>
		/// Returns false when no variant has that name, in which case variant is not valid.
		/// </summary>
		bool TryGetVariant(string variantName, out Variant variant);

		/// <summary>
		/// Given a variant name, which may be null, will return a list of profiles (other than no profile)
		/// that are applicable, in common across both the root project and the given variant, let's say
		/// </summary>
		/// <returns>A list of profile names</returns>
		IEnumerable<string> GetAvailableProfilesForVariant(string variantName);

		/// <summary>
		/// Provides the list of profiles that are [permitted for use] with the root project.
		/// </summary>
		/// <returns>A list of profile names</returns>
		IEnumerable<string> GetAvailableProfilesForRootProject();

		/// <summary>
		/// Provides the list of profiles that are [permitted for use] with the root project. If <paramref name="name"/>
		/// is null returns same result as <see cref="GetAvailableProfilesForRootProject"/>.
		/// 
		/// <para/>Otherwise returns profiles [permitted for use] with the root project and the named variant, but only
		/// if the named variant's profiles are <b>not</b> mandatory.
		/// </summary>
		/// <returns>A list of profile names</returns>
		IEnumerable<string> GetAvailableProfilesForRootOrVariant(string name);

		/// <summary>
		/// Answers the question "what test devices do the current variant settings let me select" and provides
		/// a description.
		/// </summary>
		/// <returns>A list of test device descriptions</returns>
		IEnumerable<VariedTestDeviceDescriptor> GetAllVariantTestDevices();
	}
	
}
