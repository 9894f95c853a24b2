/*
 * Recognizes capacitors by designator prefix or, when there is no designator, by text in the
 * part's parameters, and looks up a capacitor component type on the server. The extended check
 * uses the same text test on the name and Description.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerCapacitor : CategoryRecognizerBase
	{
		private const string Designator1 = "C?";
		private const string Designator2 = "CN?";
		private const string Designator3 = "C_N?";
		private const string ParameterStart1 = "c_";
		private const string ParameterStart2 = "c-";
		private const string ParameterMask1 = "\\b[Cc][Aa][Pp]\\b";
		private const string ParameterMask2 = "\\b[Cc][Aa][Pp][Aa][Cc][Ii][Tt][Oo][Rr]\\b";

		public CategoryRecognizerCapacitor(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
		{
			// With a null or empty designator, the decision rests entirely on four text fields.
			// With any designator present, the fields are ignored and only the three prefixes
			// count.
			if (string.IsNullOrEmpty(designator))
				return IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Comment)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.PartDescription)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, "Design Item ID"));
			return IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2) || IsStartsWithString(designator, Designator3);
		}

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) || IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameCapacitors;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Capacitor") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Cap");

		/// <summary>
		/// Text matches if it starts with "c_" or "c-" ignoring case, or holds the whole word "cap"
		/// or "capacitor". For example, "C_0603_100nF" matches by prefix and "Ceramic Cap 10uF" by
		/// the first mask, while "Capacitors" matches neither.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsStartsWithText(value, ParameterStart1) || 
		                                                      IsStartsWithText(value, ParameterStart2) ||
		                                                      IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2);
	}
}
