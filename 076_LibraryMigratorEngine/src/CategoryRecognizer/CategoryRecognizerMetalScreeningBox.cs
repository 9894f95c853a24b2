/*
 * Recognizes metal screening boxes solely by a designator starting with "MSBOX?". It looks up an
 * exact component type name, trying the singular form first and the plural only when that lookup
 * yields null.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerMetalScreeningBox : CategoryRecognizerBase
	{
		private const string Designator = "MSBOX?";

		public CategoryRecognizerMetalScreeningBox(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => IsStartsWithString(designator, Designator);

		public override string Category() => Consts.CategoryNameMetalScreeningBoxes;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStrict("Metal Screening Box") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Metal Screening Boxes");
	}
}
