/*
 * Recognizes cables only through the extended check, which looks for the whole word "cable" in
 * either case in the part name or its Description. TryRecognize always refuses, and no component
 * type is looked up, so the base's empty string is kept.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerCable : CategoryRecognizerBase
	{
		private const string ParameterMask = "\\b[Cc][Aa][Bb][Ll][Ee]\\b";

		public CategoryRecognizerCable(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) || IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameCables;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask);
	}
}
