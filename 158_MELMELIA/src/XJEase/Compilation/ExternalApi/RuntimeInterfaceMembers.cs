/*
 * Names the four runtime interface members and builds the alias-qualified reference used in
 * generated code. Example: alias api0 gives api0::Ns.XJEaseRuntimeInterface.Stop.
 */
using JetBrains.Annotations;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	static class RuntimeInterfaceMembers
	{
		public const string Finished = "Finished";
		public const string Stop = "Stop";
		public const string Version = "Version";
		public const string Private = "Private";

		[NotNull]
		public static string GetFullMemberName([NotNull] this ExternalApiDetails api, [NotNull] string name)
		{
			return api.Alias + "::" + api.RuntimeInterface.TypeName + "." + name;
		}
	}
}
