/*
 * Recognizes filters solely by a designator starting with "FL?", ignoring parameters, and asks the
 * server data provider for a component type whose name starts with "Filter". The extended check
 * keeps the base's false.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerFilter : CategoryRecognizerBase
	{
		private const string Designator = "FL?";

		public CategoryRecognizerFilter(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => IsStartsWithString(designator, Designator);

		public override string Category() => Consts.CategoryNameFilters;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Filter");
	}
}
