using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.XJEase;

/// <summary>
/// Some handy static extension methods for manipulating projects.
/// </summary>
public static class ProjectExtensions
{
	/// <summary>
	/// Get a list of all code errors currently in a <see cref="Project"/>.
	/// Includes errors on code from all device files.
	/// </summary>
	public static IEnumerable<Error> AllCodeErrors(this Project project)
	{
		// The project itself is listed first, then each device file, so its code errors come
		// before theirs.
		IEnumerable<PreambleBase> parts = new PreambleBase[] { project }.Concat(project.DeviceFiles);
		return parts.SelectMany(p => p.CodeErrors.Errors);
	}

	/// <summary>
	/// Resolve a project's <see cref="Project.RunnerConfig"/>'s <see cref="XJERunnerConfig.FaultDictionary" />
	/// against a project.
	/// </summary>
	/// <param name="project">The project to resolve the <see cref="Project.RunnerConfig"/>'s <see cref="XJERunnerConfig.FaultDictionary" />
	/// against.</param>
	/// <returns>A list of any errors that were encountered during resolution.</returns>
	/// <exception cref="XJEaseException">Thrown if a preprocessing step referenced in the
	/// <see cref="Project.RunnerConfig"/>'s <see cref="XJERunnerConfig.FaultDictionary" /> is unresolvable.
	/// </exception>
	public static IEnumerable<Error> ResolveFaultDictionary(this Project project)
	{
		// Clears the dictionary errors first, so a repeated call does not pile up stale ones.
		project.ClearErrors(ErrorCategory.FaultDictionary);

		IEnumerable<FaultCondition> faultConditions = project.RunnerConfig.FaultDictionary.FaultEntries.SelectMany(x => x.FaultConditions);
		// The result is materialised so that every condition is resolved right away rather than on
		// enumeration.
		return faultConditions.SelectMany(c => c.Resolve(project)).ToList();
	}

	/// <summary>
	/// Get a list of all <see cref="TestDevice"/> instances stored in a <see cref="MelmeliaProject"/>'s
	/// <see cref="MelmeliaProject.Variants"/> collection.
	/// </summary>
	/// <param name="project">The <see cref="MelmeliaProject"/> to query.</param>
	/// <returns>A list of <see cref="TestDevice"/> instances stored in a <see cref="MelmeliaProject"/>'s
	/// <see cref="MelmeliaProject.Variants"/> collection.
	/// </returns>
	public static IEnumerable<TestDevice> GetAllVariantTestDevices(this Project project)
	{
		// Flattens every variant across every board. Duplicate devices are not removed.
		return project
			.Variants
			.SelectMany(v =>
				v.BoardData.Values.SelectMany(a => a.Variations.TestDeviceVariations.Select(tdv => tdv.Device)));
	}

	/// <summary>
	/// Get a list of all <see cref="ConnectPDD"/> instances stored in a <see cref="MelmeliaProject"/>'s
	/// <see cref="MelmeliaProject.Variants"/> collection.
	/// </summary>
	/// <param name="project">The <see cref="MelmeliaProject"/> to query.</param>
	/// <returns>A list of <see cref="ConnectPDD"/> instances stored in a <see cref="MelmeliaProject"/>'s
	/// <see cref="MelmeliaProject.Variants"/> collection.
	/// </returns>
	public static IEnumerable<ConnectPDD> GetAllVariantConnections(this Project project)
	{
		// Keeps only connection variations whose connection is a ConnectPDD, and skips all other
		// connection kinds.
		return project
			.Variants
			.SelectMany(v => v.BoardData.Values
				.SelectMany(a =>
					from vnt in a.Variations.ConnectionVariations
					where vnt.Connection is ConnectPDD
					select (ConnectPDD)vnt.Connection));
	}
}
