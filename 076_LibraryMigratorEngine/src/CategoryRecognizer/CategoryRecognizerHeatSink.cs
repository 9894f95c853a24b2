/*
 * Recognizes heat sinks solely by a designator starting with "HS?". It provides no text check,
 * extended check or component type lookup, so the base defaults apply.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerHeatSink : CategoryRecognizerBase
	{
		private const string Designator = "HS?";

		public CategoryRecognizerHeatSink(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => IsStartsWithString(designator, Designator);

		public override string Category() => Consts.CategoryNameHeatSinks;
	}
}
