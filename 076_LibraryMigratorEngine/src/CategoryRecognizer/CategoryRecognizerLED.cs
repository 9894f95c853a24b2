/*
 * Recognizes LEDs by a designator starting with "LP?", "LD?", "DS?" or "LED?", or, when the
 * designator is empty, by wording in the Description, Comment or Part Description. It looks up a
 * component type starting with "LED" and provides no extended check.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerLED : CategoryRecognizerBase
	{
		private const string Designator1 = "LP?";
		private const string Designator2 = "LD?";
		private const string Designator3 = "DS?";
		private const string Designator4 = "LED?";
		private const string ParameterMask1 = "\\b[Ll][Ee][Dd]";
		private const string ParameterMask2 = "\\b[Ll][Pp]\\b";
		private const string ParameterMask3 = "\\b[Ll][Dd]\\b";
		private const string ParameterMask4 = "\\b[Dd][Ss]\\b";

		public CategoryRecognizerLED(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
		{
			// Unlike the capacitor and inductor recognizers, this one does not consult "Design
			// Item ID" when the designator is empty.
			if (string.IsNullOrEmpty(designator))
				return IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Comment)) ||
				       IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.PartDescription));
			return IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2) ||
			       IsStartsWithString(designator, Designator3) || IsStartsWithString(designator, Designator4);
		}

		public override string Category() => Consts.CategoryNameLEDs;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("LED");

		/// <summary>
		/// Any word starting with "led" matches, such as "LEDs" or "Led bar", while "lp", "ld" and
		/// "ds" must stand as whole words.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) ||
		                                                      IsMatched(value, ParameterMask3) || IsMatched(value, ParameterMask4);
	}
}
