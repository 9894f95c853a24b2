/*
 * Recognizes power supplies only through the extended check on the part name or Description.
 * TryRecognize always refuses, and no component type is looked up.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerPowerSupply : CategoryRecognizerBase
	{
		/// <summary>
		/// Each phrase needs exactly one space between its two words, so "Power Supply" matches,
		/// but "Power-Supply" and "power  supply" with two spaces do not.
		/// </summary>
		private const string ParameterMask1 = "\\b[Pp][Oo][Ww][Ee][Rr][ ][Ss][Uu][Pp][Pp][Ll][Yy]\\b";
		private const string ParameterMask2 = "\\b[Vv][Oo][Ll][Tt][Aa][Gg][Ee][ ][Mm][Oo][Nn][Ii][Tt][Oo][Rr]\\b";

		public CategoryRecognizerPowerSupply(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNamePowerSupplies;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2);
	}
}
