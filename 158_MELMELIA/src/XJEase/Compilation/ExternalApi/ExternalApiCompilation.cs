/*
 * Generates C# source that runs per-API setup for a given alias string. It covers each loaded
 * external API that has a runtime interface type. GenerateInitialisationCode builds a switch with
 * one case per alias and fills each case with the lines GenerateApiInitialisationCode yields from
 * that API's feature flags. The whole switch is appended to the CodeDom method as one snippet, so
 * each Alias must already be set.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	internal static class ExternalApiCompilation
	{
		public static void GenerateInitialisationCode([NotNull] this ExternalApis externalApis,
			[NotNull] CodeMemberMethod method)
		{
			// Duplicates (not IsLoaded) and APIs whose interface equals RuntimeInterface.Null are
			// skipped. If none remain, the method body is left untouched.
			var apisWithFeatures = externalApis.DllList
				.Where(a => a.IsLoaded && !a.RuntimeInterface.Equals(RuntimeInterface.Null)).ToList();
			if (apisWithFeatures.Count == 0)
				return;

			// The generated switch tests the method's first parameter, so the method must already
			// declare one.
			string aliasParameter = method.Parameters[0].Name;

			var builder = new StringBuilder();
			builder.AppendLine($"\t\t\tswitch ({aliasParameter}) {{");

			foreach (ExternalApiDetails api in apisWithFeatures)
			{
				// Example: alias api0 yields case "api0": followed by its setup lines and break.
				builder.AppendLine($"\t\t\t\tcase \"{api.Alias}\":");
				foreach (string line in GenerateApiInitialisationCode(api))
					builder.Append("\t\t\t\t\t").AppendLine(line);
				builder.AppendLine("\t\t\t\t\tbreak;");
			}

			builder.Append("\t\t\t}");

			method.Statements.Add(new CodeSnippetStatement(builder.ToString()));
		}

		/// <summary>
		/// Lines come in a fixed order (Finished, Stop, Version, Private), one per flag that is
		/// set. An API with no flags gets a case holding only break.
		/// </summary>
		static IEnumerable<string> GenerateApiInitialisationCode(ExternalApiDetails api)
		{
			RuntimeInterfaceFlags features = api.RuntimeInterface.Features;

			if (features.HasFlag(RuntimeInterfaceFlags.FinishedMethod))
			{
				yield return "RegisterExternalApiFinished(" + api.GetFullMemberName(RuntimeInterfaceMembers.Finished) +
					");";
			}

			if (features.HasFlag(RuntimeInterfaceFlags.StopMethod))
			{
				yield return "RegisterExternalApiStop(" + api.GetFullMemberName(RuntimeInterfaceMembers.Stop) + ");";
			}

			if (features.HasFlag(RuntimeInterfaceFlags.VersionProperty))
			{
				string member = api.GetFullMemberName(RuntimeInterfaceMembers.Version);
				yield return $"{member} = new System.Version(\"{MelmeliaVersion.Current}\");";
			}

			if (features.HasFlag(RuntimeInterfaceFlags.PrivateProperty))
			{
				string member = api.GetFullMemberName(RuntimeInterfaceMembers.Private);
				yield return member + " = CreateExternalApiPrivateInstance();";
			}
		}
	}
}
