/*
 * Recognizes memory modules whenever the Description holds the whole word "sodimm" in any case,
 * whatever the designator. It looks up a component type named exactly "Memory", and the extended
 * check stays at the base's false.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerMemory : CategoryRecognizerBase
	{
		private const string ParameterMask = "\\b[Ss][Oo][Dd][Ii][Mm][Mm]\\b";

		public CategoryRecognizerMemory(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameMemory;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask);

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStrict("Memory");
	}
}
