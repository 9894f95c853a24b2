/*
 * Turns comma-separated wildcard patterns into regular expressions and strips layout whitespace
 * from hand-written expressions.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.AppsCommon {
	public static class RegexPatternHelper {
		public static string CompilePattern(string pattern) {
			return CompilePattern(pattern, MatchOptions.None);
		}

		/// <summary>
		/// Converts simple wildcard patterns to regex search strings.
		///
		/// Commas separate alternatives, * matches any characters,
		/// # matches digits and % matches letters.
		/// </summary>
		/// <param name="pattern"></param>
		/// <param name="option"></param>
		/// <returns></returns>
		public static string CompilePattern(string pattern, MatchOptions option) {
			var builder = new StringBuilder();
			bool first = true;
			// Each alternative is escaped first, so only the wildcards gain meaning. With
			// MatchStart, U*,R# gives ^U.+|^R[0-9]+, where * needs at least one character.
			foreach (string pat in pattern.Split(',')) {
				if (first) {
					first = false;
				} else {
					builder.Append('|');
				}
				if ((option & MatchOptions.MatchStart) != 0) {
					builder.Append("^");
				}
				// % is replaced without a backslash because Regex.Escape leaves it unchanged.
				builder.Append(Regex.Escape(pat).Replace("\\*", ".+").Replace("\\#", "[0-9]+").Replace("%", "[a-z|A-Z]+"));
				if ((option & MatchOptions.MatchEnd) != 0) {
					builder.Append("$");
				}
			}
			return builder.ToString();
		}
		
		[Flags]
		public enum MatchOptions {
			None = 0,
			MatchStart = 1,
			MatchEnd = 2,
		}
		
		public static string CondenseRegexString(string s) {
			var builder = new StringBuilder();
			bool escapeChar = false;
			
			// Whitespace is dropped unless it is a space right after a backslash, which is kept as
			// a bare space. Other escapes keep their backslash, so ^R \d+ becomes ^R\d+ and a\ b
			// becomes "a b". A trailing backslash is dropped.
			for (int i = 0; i < s.Length; i++) {
				if (Char.IsWhiteSpace(s[i])) {
					if (escapeChar && s[i] == ' ') {
						builder.Append(s[i]);
						escapeChar = false;
					}
				} else {
					if (escapeChar) {
						builder.Append('\\');
						escapeChar = false;
					} else if (s[i] == '\\') {
						escapeChar = true;
						continue;
					}
					builder.Append(s[i]);
				}
			}
			return builder.ToString();
		}
	}
}
