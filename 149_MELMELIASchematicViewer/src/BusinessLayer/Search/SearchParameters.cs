/*
 * Holds a fixed set of search options (keyword, case and whole-word flags, start page) and
 * compares them by value.
 */
using System;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search {
    internal class SearchParameters {
        internal SearchParameters(string keyword, bool caseSensitive, bool wholeWord, int startPage) {
            Keyword = keyword;
            CaseSensitive = caseSensitive;
            WholeWord = wholeWord;
            StartPage = startPage;
        }

        public string Keyword { get; private set; }

        public bool CaseSensitive { get; private set; }

        public bool WholeWord { get; private set; }

        public int StartPage { get; private set; }

        /// <summary>
        /// StartPage is not compared, so two searches that differ only in their start page count as
        /// equal; GetHashCode leaves it out too, which keeps the two methods consistent.
        /// </summary>
        public bool Equals(SearchParameters other) {
            if (other == null) {
                return false;
            }
            // Keyword is compared case-sensitively with the current culture's rules, whatever the
            // CaseSensitive flag says, so "Net" and "net" differ.
            if (!Keyword.Equals(other.Keyword, StringComparison.CurrentCulture)) {
                return false;
            }
            if (CaseSensitive != other.CaseSensitive) {
                return false;
            }
            if (WholeWord != other.WholeWord) {
                return false;
            }
            return true;
        }

        public override bool Equals(object obj) {
            return Equals(obj as SearchParameters);
        }

        public override int GetHashCode() {
            return HashCode.Combine(Keyword, CaseSensitive, WholeWord);
        }
    }
}
