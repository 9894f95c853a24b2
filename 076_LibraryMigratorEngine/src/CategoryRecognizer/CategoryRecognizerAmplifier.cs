/*
 * Classifies a part as an amplifier from its designator or its text fields, and names the server
 * component type to use for it. TryRecognize accepts any designator starting with "AR?", or a
 * designator exactly equal to "U?" when one of four parameters reads as amplifier text.
 * TryRecognizeExt checks only the part name and Description. FindComponentType asks the server
 * data provider for a type.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerAmplifier : CategoryRecognizerBase
	{
		private const string Designator1 = "U?";
		private const string Designator2 = "AR?";
		private const string ParameterMask1 = "\\b[Aa][Mm][Pp]\\b";
		private const string ParameterMask2 = "\\b[Aa][Mm][Pp][Ll][Ii][Ff][Ii][Ee][Rr]";
		private const string ParameterMask3 = "\\b[Oo][Pp][Aa][Mm][Pp]\\b";

		public CategoryRecognizerAmplifier(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
		{
			// "U?" is accepted only together with matching text, so a "U?" part whose Description,
			// Comment, Part Description and "Design Item ID" all lack amp wording is rejected.
			return IsStartsWithString(designator, Designator2) || (designator == Designator1 &&
					(IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)) ||
					IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Comment)) ||
					IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.PartDescription)) ||
					IsMatchedParameterValue(GetParameterValueByName(parameterList, "Design Item ID"))));
		}

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameAmplifiers;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Amplifier") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Amp");

		/// <summary>
		/// Example: "Low noise op amp" matches the first mask through the whole word "amp".
		/// "Amplifiers, audio" matches the second mask because it has no closing word boundary.
		/// "OPAMP" matches the third.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) ||
		                                                      IsMatched(value, ParameterMask3);
	}
}
