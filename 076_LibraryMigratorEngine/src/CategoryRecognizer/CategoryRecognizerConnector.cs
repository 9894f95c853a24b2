/*
 * Recognizes connectors at two levels of strictness. TryRecognize needs both a designator starting
 * with "P?", "SW?", "J?" or "E?" and a Description containing the whole word "conn" or
 * "connector". The extended check drops the designator and accepts a wider set of words in the
 * name or Description. The type lookup takes a type starting with "Connector".
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerConnector : CategoryRecognizerBase
	{
		private const string Designator1 = "P?";
		private const string Designator2 = "SW?";
		private const string Designator3 = "J?";
		private const string Designator4 = "E?";
		private const string ParameterMask1 = "\\b[Cc][Oo][Nn]\\b";
		private const string ParameterMask2 = "\\b[Cc][Oo][Nn][Nn]\\b";
		private const string ParameterMask3 = "\\b[Cc][Oo][Nn][Nn][Ee][Cc][Tt][Oo][Rr]\\b";
		private const string ParameterMask4 = "\\b[Jj][Aa][Cc][Kk]\\b";
		private const string ParameterMask5 = "\\b[Ss][Oo][Cc][Kk][Ee][Tt]\\b";
		private const string ParameterMask6 = "\\b[Hh][Ee][Aa][Dd][Ee][Rr]";

		public CategoryRecognizerConnector(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		/// <summary>
		/// The designator alone is never enough here: "J?" with Description "Pin header 2x5" fails,
		/// because "header" belongs only to the extended set.
		/// </summary>
		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			(IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2) ||
			 IsStartsWithString(designator, Designator3) || IsStartsWithString(designator, Designator4)) &&
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValueExt(name) ||
			IsMatchedParameterValueExt(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameConnectors;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("Connector");

		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask2) || IsMatched(value, ParameterMask3);

		/// <summary>
		/// The header mask has no closing boundary, so "Headers" matches as well as "header".
		/// "con", "conn", "connector", "jack" and "socket" must appear as whole words.
		/// </summary>
		private bool IsMatchedParameterValueExt(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) ||
		                                                         IsMatched(value, ParameterMask3) ||
		                                                         IsMatched(value, ParameterMask4) || IsMatched(value, ParameterMask5) ||
		                                                         IsMatched(value, ParameterMask6);
	}
}
