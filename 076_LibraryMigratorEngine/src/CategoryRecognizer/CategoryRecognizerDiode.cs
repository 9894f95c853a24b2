/*
 * Recognizes diodes by a designator starting with "D?", or, in the extended check, by the whole
 * words "diode", "schottky" or "tvs" in the part name or Description. It looks up a component type
 * starting with "Diode".
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerDiode : CategoryRecognizerBase
	{
		private const string Designator = "D?";
		private const string ParameterMask1 = "\\b[Dd][Ii][Oo][Dd][Ee]\\b";
		private const string ParameterMask2 = "\\b[Ss][Cc][Hh][Oo][Tt][Tt][Kk][Yy]\\b";
		private const string ParameterMask3 = "\\b[Tt][Vv][Ss]\\b";

		public CategoryRecognizerDiode(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		/// <summary>
		/// Parameters are ignored here, so any designator prefixed with "D?" counts as a diode
		/// whatever its text says.
		/// </summary>
		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsStartsWithString(designator, Designator);

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameDiodes;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Diode");

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) || IsMatched(value, ParameterMask3);
	}
}
