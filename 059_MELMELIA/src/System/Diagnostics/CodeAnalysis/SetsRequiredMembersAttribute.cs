namespace System.Diagnostics.CodeAnalysis {
	// Declaration source: https://github.com/dotnet/runtime/issues/29112
	/// <summary>
	/// Specifies that this constructor sets all required members for the current type, and callers
	/// do not need to set any required members themselves.
	/// </summary>
	[AttributeUsage (AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
	public sealed class SetsRequiredMembersAttribute : Attribute { }
}
