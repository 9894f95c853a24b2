/*
 * Holds the post-function and post-testing settings, converts them to and from the serializable
 * info object, and checks them against a project. Resolve checks each of the two functions on its
 * own, skipping any whose name is empty, and prefixes every error with which function it came
 * from. For each function, the name must be among the project's post-function functions. Then, if
 * the project has variants, the variant-profile mapping is checked; otherwise the single profile
 * name is checked against the chain's profiles. Errors are yielded lazily, so no check runs until
 * the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.ProjectClasses {
	/// <summary>
	/// Configuration data for the project's post-functions.
	/// </summary>
	public record PostFunctionsConfig(
		string PostFunction,
		string PostFunctionProfile,
		VariantProfileMapping? PostFunctionVariantProfiles,
		string PostTesting,
		string PostTestingProfile,
		VariantProfileMapping? PostTestingVariantProfiles,
		bool RunPostTestingAfterLogFileIsWritten
	) {
		/// <inheritdoc />
		public PostFunctionsConfig() : this(null!, "", null, null!, "", null, false) { }

		/// <inheritdoc />
		public PostFunctionsConfig(PostFunctionsInfo info) : this(
			info.PostFunction, info.PostFunctionProfile ?? "", ConvertToMapping(info.PostFunctionVariantProfiles),
			info.PostTesting, info.PostTestingProfile ?? "", ConvertToMapping(info.PostTestingVariantProfiles),
			info.RunPostTestingAfterLogFileIsWritten
		) { }

		internal IEnumerable<Error> Resolve(Project project) {
			if (!string.IsNullOrEmpty(this.PostFunction)) {
				var errors = ResolvePostFunction(
					this.PostFunction, this.PostFunctionProfile, this.PostFunctionVariantProfiles,
					project);

				// For example, "Unable to find function X" comes out as "Post-function "X": Unable
				// to find function X".
				foreach (var error in errors)
					yield return error.Modify(message: m => $"Post-function \"{this.PostFunction}\": {m}");
			}

			if (!string.IsNullOrEmpty(this.PostTesting)) {
				var errors = ResolvePostFunction(
					this.PostTesting, this.PostTestingProfile, this.PostTestingVariantProfiles,
					project);

				foreach (var error in errors)
					yield return error.Modify(message: m => $"Post-testing function \"{this.PostTesting}\": {m}");
			}
		}

		private static IEnumerable<Error> ResolvePostFunction(
			string function,
			string profile,
			VariantProfileMapping? variantProfiles,
			Project project
		) {
			// A missing function does not stop the profile checks, so one call can yield both
			// kinds of error.
			var error = ResolveFunction(function, project);
			if (error is not null)
				yield return error;

			// With variants present the single profile is ignored; without them the variant
			// mapping is ignored, whatever it holds.
			if (project.Variants.Any()) {
				foreach (var error_ in ResolveVariantProfiles(variantProfiles, project))
					yield return error_;
			}
			else {
				var error_ = ResolveProfile(profile, project);
				if (error_ is not null)
					yield return error_;
			}
		}

		private static Error? ResolveFunction(string function, Project project) {
			if (!project.TestFunctions!.PostFunctionFunctions.Contains(function)) {
				return new Error($"Unable to find function {function}") {
					Screens = new[] { ScreenId.PostFunctionConfiguration },
				};
			}
			return null;
		}

		private static Error? ResolveProfile(string? profile, Project project) {
			// An empty profile counts as no profile chosen and passes; otherwise the name must
			// equal a chain profile's Name exactly.
			if (
				!string.IsNullOrEmpty(profile) &&
				!project.Chain!.Profiles.Any(p => p.Name == profile)
			) {
				return new Error(ErrorCategory.Project, $"Unable to find profile \"{profile}\"") {
					Screens = new[] { ScreenId.PostFunctionConfiguration, ScreenId.BoundaryScan },
				};
			}
			return null;
		}

		private static IEnumerable<Error> ResolveVariantProfiles(
			VariantProfileMapping? variantProfiles,
			Project project
		) {
			// A null mapping yields exactly one error, while a non-null mapping, even an empty
			// one, is left to the mapping's own Resolve.
			if (variantProfiles is null) {
				return new[] {
					new Error(ErrorCategory.Project, $"Must be set to run in at least one variant") {
						Screens = new[] { ScreenId.PostFunctionConfiguration },
					},
				};
			}
			return variantProfiles.Resolve(project, true);
		}

		public PostFunctionsInfo ToSerialisableObject() {
			// Null stays null here and in ConvertToMapping, so an absent mapping round-trips as
			// absent.
			static SerializableDictionary<string, string?>? ConvertToDictionary(VariantProfileMapping? mapping) {
				if (mapping is null) return null;
				var dict = new SerializableDictionary<string, string?>();
				dict.AddRange(mapping);
				return dict;
			}

			// Profiles are copied as stored; since the info constructor turns a null profile into
			// "", a round trip gives "" rather than null.
			return new() {
				PostFunction = this.PostFunction,
				PostFunctionProfile = this.PostFunctionProfile,
				PostFunctionVariantProfiles = ConvertToDictionary(this.PostFunctionVariantProfiles),

				PostTesting = this.PostTesting,
				PostTestingProfile = this.PostTestingProfile,
				PostTestingVariantProfiles = ConvertToDictionary(this.PostTestingVariantProfiles),

				RunPostTestingAfterLogFileIsWritten = this.RunPostTestingAfterLogFileIsWritten,
			};
		}

		private static VariantProfileMapping? ConvertToMapping(SerializableDictionary<string, string?>? mapping) {
			if (mapping is null) return null;
			return new(mapping!);
		}
	}
}
