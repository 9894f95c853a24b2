/*
 * Recognizes data converters only through the extended check on the part name or Description.
 * TryRecognize always refuses, and the base's empty component type is kept.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerDataConverter : CategoryRecognizerBase
	{
		private const string ParameterMask1 = "\\b[Aa][Dd][Cc]\\b";
		private const string ParameterMask2 = "\\b[Dd][Aa][Cc]\\b";
		private const string ParameterMask3 = "\\b[Dd][Cc]\\b";
		private const string ParameterMask4 = "\\b[Cc][Oo][Nn][Vv]";

		public CategoryRecognizerDataConverter(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) || IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameDataConverters;

		/// <summary>
		/// The whole words "adc", "dac" or "dc" match in either case, and so does any word starting
		/// with "conv". Both "DC-DC Converter" and "Conversion IC" therefore qualify.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) || IsMatched(value, ParameterMask3) || IsMatched(value, ParameterMask4);
	}
}
