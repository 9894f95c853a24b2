/*
 * Recognizes batteries. A designator starting with "BAT?" is enough, while a designator equal to
 * "J?" also needs the whole word "coin" in the Description. The extended check looks for the whole
 * words "bat" or "battery" in the name or Description, and the type lookup tries three exact names
 * in turn.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerBattery : CategoryRecognizerBase
	{
		private const string Designator1 = "J?";
		private const string Designator2 = "BAT?";
		private const string ParameterMask1 = "\\b[Cc][Oo][Ii][Nn]\\b";
		private const string ParameterMask2 = "\\b[Bb][Aa][Tt]\\b";
		private const string ParameterMask3 = "\\b[Bb][Aa][Tt][Tt][Ee][Rr][Yy]\\b";

		public CategoryRecognizerBattery(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		/// <summary>
		/// Example: "J?" with Description "3V Coin Cell" matches, and so does "J?" with "Coin-cell
		/// holder", since the hyphen forms a word boundary.
		/// </summary>
		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsStartsWithString(designator, Designator2) || (designator == Designator1 &&
			                                                IsMatchedParameterValue(GetParameterValueByName(parameterList,
				                                                Parameter.Keys.Description)));

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValueExt(name) ||
			IsMatchedParameterValueExt(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameBatteries;

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1);

		private bool IsMatchedParameterValueExt(string value) => IsMatched(value, ParameterMask2) || IsMatched(value, ParameterMask3);

		/// <summary>
		/// Returns the first non-null result, trying "Battery", then "Batteries", then "Bat".
		/// </summary>
		public override string FindComponentType() =>
			ServerDataProvider.FindFullComponentTypeStrict("Battery") ??
			ServerDataProvider.FindFullComponentTypeStrict("Batteries") ??
			ServerDataProvider.FindFullComponentTypeStrict("Bat");
	}
}
