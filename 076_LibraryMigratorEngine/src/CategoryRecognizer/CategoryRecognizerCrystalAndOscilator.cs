/*
 * Recognizes crystals and oscillators. A designator starting with "OSC?" is accepted at once.
 * Designators equal to "Q?" or "Y?", or starting with "X?", also need crystal, oscillator or xtal
 * wording in the Description, Comment or Part Description. No extended check is overridden, so the
 * base's false applies. The type lookup tries four exact spellings, then two prefixes.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerCrystalAndOscilator : CategoryRecognizerBase
	{
		private const string Designator1 = "Q?";
		private const string Designator2 = "Y?";
		private const string Designator3 = "OSC?";
		private const string Designator4 = "X?";
		private const string ParameterMask1 = "\\b[Cc][Rr][Yy][Ss][Tt][Aa][Ll]\\b";
		private const string ParameterMask2 = "\\b[Oo][Ss][Cc][Ii][Ll][Aa][Tt][Oo][Rr]\\b";
		private const string ParameterMask3 = "\\b[Xx][Tt][Aa][Ll]\\b";

		public CategoryRecognizerCrystalAndOscilator(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		/// <summary>
		/// The tests are mixed: "Q?" and "Y?" must equal the designator exactly, whereas "X?" only
		/// has to start it. So "X?1" goes on to the text check, but "Y?1" does not.
		/// </summary>
		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsStartsWithString(designator, Designator3) || ((designator == Designator1 || designator == Designator2 ||
			                                                 IsStartsWithString(designator, Designator4)) &&
			                                                (IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)) ||
			                                                 IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Comment)) ||
			                                                 IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.PartDescription))));

		public override string Category() => Consts.CategoryNameCrystalsAndOscilators;

		/// <summary>
		/// Each lookup runs only when all earlier ones yielded null, so an exact singular or plural
		/// name wins over a prefix match.
		/// </summary>
		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStrict("Crystal & Oscillator") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Crystals & Oscillator") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Crystal & Oscillators") ??
		                                              ServerDataProvider.FindFullComponentTypeStrict("Crystals & Oscillators") ??
		                                              ServerDataProvider.FindFullComponentTypeStartsWith("OSC") ??
		                                              ServerDataProvider.FindFullComponentTypeStartsWith("Crystal");

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) ||
		                                                      IsMatched(value, ParameterMask3);
	}
}
