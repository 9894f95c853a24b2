/*
 * Recognizes logic parts only through the extended check, which looks for the whole word "cmos" in
 * either case in the part name or its Description. TryRecognize always refuses, and the base's
 * empty component type is kept.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerLogic : CategoryRecognizerBase
	{
		private const string ParameterMask = "\\b[Cc][Mm][Oo][Ss]\\b";

		public CategoryRecognizerLogic(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameLogics;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask);
	}
}
