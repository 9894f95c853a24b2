/*
 * Recognizes inductors by a designator starting with "L?" or "CL?", or, when the designator is
 * empty, by any word starting with "ind" in four text fields. The extended check on the name or
 * Description also accepts the whole words "ferr" and "ferrite". The type lookup takes a type
 * starting with "Ind".
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerInductor : CategoryRecognizerBase
	{
		private const string Designator1 = "L?";
		private const string Designator2 = "CL?";
		private const string ParameterMask1 = "\\b[Ff][Ee][Rr][Rr]\\b";
		private const string ParameterMask2 = "\\b[Ff][Ee][Rr][Rr][Ii][Tt][Ee]\\b";
		private const string ParameterMask3 = "\\b[Ii][Nn][Dd]";

		public CategoryRecognizerInductor(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
		{
			// Once a designator is present, the fields no longer matter, so a part designated "R?"
			// with Description "Inductor" is still rejected.
			if (string.IsNullOrEmpty(designator))
				return IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Comment)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.PartDescription)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, "Design Item ID"));
			return IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2);
		}

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValueExt(name) ||
			IsMatchedParameterValueExt(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameInductors;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Ind");

		/// <summary>
		/// The "ind" mask has no closing boundary, so "Inductor" and "inductance" both match.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask3);

		private bool IsMatchedParameterValueExt(string value) => IsMatchedParameterValue(value)
		                                                         || IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2);
	}
}
