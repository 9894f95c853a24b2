/*
 * Matches elements of type T against a category defined either by a simple wildcard pattern or by
 * a regular expression, with separate pattern and regex pairs for BOM descriptions and BOM values.
 * Setting a simple pattern compiles it through RegexPatternHelper into the matching regex and also
 * fills the displayed regex. Setting a regex directly is accepted only while no simple pattern
 * exists, and matching uses its whitespace-condensed form. Subclasses supply the element name to
 * test, and SubCategory instances are created on demand and cached by name. GetSerializable and
 * the SerializableCategory constructor move the settings to and from XML form.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Categories {
	public abstract class Category<T> : ICategory<T> {
		/// <summary>
		/// Cache of subcategories keyed by name, filled by GetSubCategory and emptied by
		/// ClearSubCategories.
		/// </summary>
		private readonly Dictionary<string, SubCategory<T>> m_subCategories = new Dictionary<string, SubCategory<T>>();
		
		private string m_pattern;
		/// <summary>
		/// m_regExp is the form used for matching. m_regExpDisplay is what the RegExp getter
		/// returns, and it keeps the user's whitespace when the regex was entered directly.
		/// </summary>
		private string m_regExp;
		private string m_regExpDisplay;
		private string m_patternBomDesc;
		protected string m_regExpBomDesc;
		private string m_regExpDisplayBomDesc;
		private string m_patternBomValue;
		protected string m_regExpBomValue;
		private string m_regExpDisplayBomValue;
		
		public string DisplayName { get; set; }
		public string SimplePattern {
			get { return m_pattern; }
			set {
				m_pattern = value;
				if (m_pattern != null) {
					// A pattern is anchored at the start only, so R# becomes ^R[0-9]+ and matches
					// both R12 and R12A. A null pattern leaves the previous regex in place.
					m_regExpDisplay = m_regExp = RegexPatternHelper.CompilePattern(m_pattern, RegexPatternHelper.MatchOptions.MatchStart);
				}
			}
		}
		public string RegExp {
			get { return m_regExpDisplay; }
			set {
				// Ignored while a simple pattern is set, so the regex generated from the pattern
				// always wins. The display text is kept as given, while matching uses the
				// condensed copy.
				if (m_pattern == null) {
					m_regExpDisplay = value;
					if (m_regExpDisplay != null) {
						m_regExp = RegexPatternHelper.CondenseRegexString(m_regExpDisplay);
					}
				}
			}
		}
		public string SimplePatternBomDesc {
			get { return m_patternBomDesc; }
			set {
				m_patternBomDesc = value;
				if (m_patternBomDesc != null) {
					m_regExpDisplayBomDesc = m_regExpBomDesc = RegexPatternHelper.CompilePattern(m_patternBomDesc, RegexPatternHelper.MatchOptions.MatchStart);
				}
			}
		}
		public string RegExpBomDesc {
			get { return m_regExpDisplayBomDesc; }
			set {
				if (m_patternBomDesc == null) {
					m_regExpDisplayBomDesc = value;
					if (m_regExpDisplayBomDesc != null) {
						m_regExpBomDesc = RegexPatternHelper.CondenseRegexString(m_regExpDisplayBomDesc);
					}
				}
			}
		}
		public string SimplePatternBomValue {
			get { return m_patternBomValue; }
			set { 
				m_patternBomValue = value;
				if (m_patternBomValue != null) {
					m_regExpDisplayBomValue = m_regExpBomValue = RegexPatternHelper.CompilePattern(m_patternBomValue, RegexPatternHelper.MatchOptions.MatchStart);
				}
			}
		}
		public string RegExpBomValue {
			get { return m_regExpDisplayBomValue; }
			set {
				if (m_patternBomValue == null) {
					m_regExpDisplayBomValue = value;
					if (m_regExpDisplayBomValue != null) {
						m_regExpBomValue = RegexPatternHelper.CondenseRegexString(m_regExpDisplayBomValue);
					}
				}
			}
		}
		
		public Category(SerializableCategory cat) {
			DisplayName = cat.DisplayName;
			// When both a regex and a pattern are stored, the pattern decides the regex, because
			// it either overwrites the regex or makes the regex setter a no-op.
			RegExp = cat.RegExp;
			SimplePattern = cat.SimplePattern;
			RegExpBomDesc = cat.RegExpBomDesc;
			SimplePatternBomDesc = cat.SimplePatternBomDesc;
			RegExpBomValue = cat.RegExpBomValue;
			SimplePatternBomValue = cat.SimplePatternBomValue;
		}
		
		public Category(string displayName) {
			DisplayName = displayName;
		}

		public Category(string displayName, string regExp) {
			DisplayName = displayName;
			RegExp = regExp;
		}
		
		public Category(string displayName, string regExp, string regExpBomDesc, string regExpBomVal) {
			DisplayName = displayName;
			RegExp = regExp;
			RegExpBomDesc = regExpBomDesc;
			RegExpBomValue = regExpBomVal;
		}

		public virtual bool ElementInCategory(IBomController controller, T element) {
			try {
				// Matching is case-insensitive against the subclass's element name. A null or
				// invalid expression raises ArgumentException (ArgumentNullException derives from
				// it), and that is reported as no match.
				return Regex.IsMatch(GetElementName(element), m_regExp, RegexOptions.IgnoreCase);
			} catch (ArgumentException) {
				return false;
			}
		}
		
		public virtual string GetSubCategoryName(T element) {
			return String.Empty;
		}
		
		public void ClearSubCategories() {
			m_subCategories.Clear();
		}
		
		/// <summary>
		/// Creates and caches the subcategory on the first request for a name. Repeated calls then
		/// return the same instance until ClearSubCategories.
		/// </summary>
		public SubCategory<T> GetSubCategory(string name) {
			SubCategory<T> subCategory;
			if (!m_subCategories.TryGetValue(name, out subCategory)) {
				subCategory = new SubCategory<T>(name, this);
				m_subCategories.Add(name, subCategory);
			}
			return subCategory;
		}
		
		protected abstract string GetElementName(T element);
		
		/// <summary>
		/// Both the display regexes and the patterns are stored, which lets the
		/// SerializableCategory constructor rebuild the matching regexes on load.
		/// </summary>
		internal SerializableCategory GetSerializable() {
			return new SerializableCategory {
				DisplayName = DisplayName,
				RegExp = RegExp,
				RegExpBomDesc = RegExpBomDesc,
				RegExpBomValue = RegExpBomValue,
				SimplePattern = SimplePattern,
				SimplePatternBomDesc = SimplePatternBomDesc,
				SimplePatternBomValue = SimplePatternBomValue
			};
		}
		
		public override string ToString() {
			return DisplayName;
		}
		
		/// <summary>
		/// Copies whichever source is authoritative for each pair. That is the simple pattern when
		/// it is set, since its setter regenerates the regex; otherwise it is the display regex,
		/// which the clone condenses again.
		/// </summary>
		protected void CloneCore(Category<T> clone) {
			if (SimplePattern == null) {
				clone.RegExp = RegExp;
			} else {
				clone.SimplePattern = SimplePattern;
			}
			if (SimplePatternBomDesc == null) {
				clone.RegExpBomDesc = RegExpBomDesc;
			} else {
				clone.SimplePatternBomDesc = SimplePatternBomDesc;
			}
			if (SimplePatternBomValue == null) {
				clone.RegExpBomValue = RegExpBomValue;
			} else {
				clone.SimplePatternBomValue = SimplePatternBomValue;
			}
		}
	}
}
