/*
 * Recognizes processors only through the extended check, which looks for the whole word
 * "processor" in any case in the part name or its Description, so "Processors" does not match.
 * TryRecognize always refuses.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerProcessor : CategoryRecognizerBase
	{
		private const string ParameterMask = "\\b[Pp][Rr][Oo][Cc][Ee][Ss][Ss][Oo][Rr]\\b";

		public CategoryRecognizerProcessor(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameProcessors;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask);
	}
}
