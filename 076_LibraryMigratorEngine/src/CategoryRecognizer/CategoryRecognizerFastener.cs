/*
 * Recognizes fasteners solely by a designator starting with the literal text "SK?". It has no
 * extended check and no component type lookup, so the base defaults apply.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerFastener : CategoryRecognizerBase
	{
		private const string Designator = "SK?";

		public CategoryRecognizerFastener(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => IsStartsWithString(designator, Designator);

		public override string Category() => Consts.CategoryNameFasteners;
	}
}
