/*
 * Recognizes fuses by a designator starting with "F?", "FH?" or "SA?", without reading any
 * parameters, and looks up a component type starting with "Fuse". The extended check stays at the
 * base's false, so text alone never identifies a fuse.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerFuse : CategoryRecognizerBase
	{
		private const string Designator1 = "F?";
		private const string Designator2 = "FH?";
		private const string Designator3 = "SA?";

		public CategoryRecognizerFuse(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2) || IsStartsWithString(designator, Designator3);

		public override string Category() => Consts.CategoryNameFuses;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Fuse");
	}
}
