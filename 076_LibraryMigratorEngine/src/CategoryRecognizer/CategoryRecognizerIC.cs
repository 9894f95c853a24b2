/*
 * Recognizes integrated circuits. A designator starting with "IC?" is enough, while one starting
 * with "U?" also needs IC-like wording in the Description. The extended check is not overridden,
 * so this recognizer works only from designators. The type lookup tries a prefix of "IC" and then
 * "Integrated".
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerIC : CategoryRecognizerBase
	{
		private const string Designator1 = "IC?";
		private const string Designator2 = "U?";
		private const string ParameterMask1 = "\\b[Ii][Cc]\\b";
		private const string ParameterMask2 = "\\b[Ii][Cc][Ss]\\b";
		private const string ParameterMask3 = "\\b[Ee][Ee][Pp][Rr][Oo][Mm]\\b";
		private const string ParameterMask4 = "\\b[Ff][Ll][Aa][Ss][Hh]\\b";
		private const string ParameterMask5 = "\\b[Rr][Aa][Mm]\\b";
		private const string ParameterMask6 = "\\b[Ff][Ii][Ff][Oo]\\b";
		private const string ParameterMask7 = "\\b[Cc][Oo][Mm][Pp][Aa][Rr][Aa][Tt][Oo][Rr]\\b";
		private const string ParameterMask8 = "\\b[Ii][2][Cc][Tt][Mm]\\b";
		private const string ParameterMask9 = "\\b[Mm][Ee][Mm][Ss]\\b";

		public CategoryRecognizerIC(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		/// <summary>
		/// Unlike the amplifier recognizer, which tests "U?" for equality, this one accepts any
		/// designator beginning with "U?". For example, "U?" with Description "Dual comparator"
		/// matches through the comparator mask.
		/// </summary>
		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) =>
			IsStartsWithString(designator, Designator1) || (IsStartsWithString(designator, Designator2) &&
			                                                IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description)));

		public override string Category() => Consts.CategoryNameICs;

		public override string FindComponentType() => ServerDataProvider.FindFullComponentTypeStartsWith("IC") ??
		                                              ServerDataProvider.FindFullComponentTypeStartsWith("Integrated");

		/// <summary>
		/// Every mask must match a whole word in either case, so "RAM" matches but "SRAM" and
		/// "DRAM" do not.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2)
		                                                      || IsMatched(value, ParameterMask3) || IsMatched(value, ParameterMask4)
		                                                      || IsMatched(value, ParameterMask5) || IsMatched(value, ParameterMask6)
		                                                      || IsMatched(value, ParameterMask7) || IsMatched(value, ParameterMask8)
		                                                      || IsMatched(value, ParameterMask9);
	}
}
