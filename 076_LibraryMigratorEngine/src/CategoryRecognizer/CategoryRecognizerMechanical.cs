/*
 * Recognizes mechanical parts only through the extended check on the part name or Description.
 * TryRecognize always refuses, and no component type is looked up. Six whole-word masks, each
 * case-insensitive through character classes, cover fid, fiducial, hole, pth, screw and tooling.
 */
using LibraryMigrator.Engine.Interfaces;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public class CategoryRecognizerMechanical : CategoryRecognizerBase
	{
		private const string ParameterMask1 = "\\b[Ff][Ii][Dd]\\b";
		private const string ParameterMask2 = "\\b[Ff][Ii][Dd][Uu][Cc][Ii][Aa][Ll]\\b";
		private const string ParameterMask3 = "\\b[Hh][Oo][Ll][Ee]\\b";
		private const string ParameterMask4 = "\\b[Pp][Tt][Hh]\\b";
		private const string ParameterMask5 = "\\b[Ss][Cc][Rr][Ee][Ww]\\b";
		private const string ParameterMask6 = "\\b[Tt][Oo][Oo][Ll][Ii][Nn][Gg]\\b";

		public CategoryRecognizerMechanical(IServerDataProvider serverDataProvider) : base(serverDataProvider) { }

		public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList) => false;

		public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) =>
			IsMatchedParameterValue(name) ||
			IsMatchedParameterValue(GetParameterValueByName(parameterList, Parameter.Keys.Description));

		public override string Category() => Consts.CategoryNameMechanicals;

		/// <summary>
		/// Every mask ends in a word boundary, so "Mounting hole" and "FID" match, but "holes" and
		/// "screws" do not.
		/// </summary>
		private bool IsMatchedParameterValue(string value) => IsMatched(value, ParameterMask1) || IsMatched(value, ParameterMask2) ||
		                                                      IsMatched(value, ParameterMask3) || IsMatched(value, ParameterMask4) ||
		                                                      IsMatched(value, ParameterMask5) || IsMatched(value, ParameterMask6);
	}
}
