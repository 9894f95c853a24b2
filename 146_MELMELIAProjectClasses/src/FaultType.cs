/*
 * Lists ten outcome and comparison kinds, from Pass and Fail to Between and Not between, and tags
 * each with a readable text through EnumString.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
	public enum FaultType
	{
		[EnumString("Pass")]
		Pass,
		[EnumString("Fail")]
		Fail,
		[EnumString("Equal to")]
		EqualTo,
		[EnumString("Not equal to")]
		NotEqualTo,
		[EnumString("Greater than")]
		GreaterThan,
		[EnumString("Less than")]
		LessThan,
		[EnumString("One of the values")]
		OneOf,
		[EnumString("Not one of the values")]
		NotOneOf,
		[EnumString("Between")]
		Between,
		[EnumString("Not between")]
		NotBetween
	}
}
