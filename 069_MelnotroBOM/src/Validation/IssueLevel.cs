using System.Runtime.Serialization;

namespace Melnotro.BOM.Validation
{
    /// <summary>
    /// DataContract serialization writes the member names, not their numbers, so renaming a member
    /// breaks stored or exchanged levels.
    /// </summary>
    [DataContract]
	public enum IssueLevel
    {
        [EnumMember] Clear,
		[EnumMember] Undefined,
		[EnumMember] Warning,
		[EnumMember] Error,
		[EnumMember] FatalError,
		// Names used by the Active BOM checks and the output generator.
		Critical = FatalError,
		[EnumMember] Info,
		[EnumMember] Debug
	}
}
