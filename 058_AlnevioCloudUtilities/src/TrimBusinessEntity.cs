/*
 * Strips legal-form suffixes such as GmbH, LLC, Ltd, Inc, Corp, Co, AG and S.A. from a company
 * name and tidies what is left. fn_TrimBusinessEntity runs a fixed, ordered chain of
 * case-insensitive edits, and each edit works on the output of the one before. ReplaceEx does
 * substring replacement under a StringComparison, and RemoveIfEndWith drops a token only when it
 * ends the string. Placeholders hide phrases that a later removal would otherwise cut, and are put
 * back afterwards. A final trim and whitespace collapse clean up the gaps left by the edits. The
 * class keeps no state.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Alnevio.Cloud.Utilities
{
    public class TrimBusinessEntity
    {
        /// <summary>
        /// Returns null for null input, and otherwise the result of every edit below in order, so
        /// moving a line can change the result. For example, "Acme, Ltd" loses its trailing " Ltd"
        /// at the end-only check and becomes "Acme,". The comma-to-space step then makes it "Acme
        /// ", and the final trim leaves "Acme".
        /// </summary>
        public static string fn_TrimBusinessEntity(string companyName)
        {
            if (companyName == null)
            {
                return null;
            }
            // Longer forms run before their own prefixes. If " GmbH" ran first, "X GmbH & Co KG"
            // would keep " & Co KG". The same ordering holds for Enterprises before Enterprise,
            // Mfg. before Mfg and LLC. before LLC.
            companyName = ReplaceEx(companyName, " GMBH & CO KG", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " GmbH & Co.KG", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " GmbH & Co", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " [MIL]", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Enterprise(s)", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Enterprises", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Enterprise", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Mfg.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Mfg", "", StringComparison.InvariantCultureIgnoreCase);
            // Runs before " GmbH" so that "X - GmbH" becomes "X" rather than "X -".
            companyName = ReplaceEx(companyName, " - GmbH", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " GmbH", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Limited", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",LLC.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",LLC", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " LLC.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " LLC", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ,LLC", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " LLLP", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO INC", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO LTD", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO., LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO., LTD", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO.,LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO.,LTD", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO, LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO.LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO.LTD", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " CO INC", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "  & co.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " LTD.", "", StringComparison.InvariantCultureIgnoreCase);
            // Only a " LTD" that ends the name is removed, so "Acme Ltd Group" keeps it. The
            // dotted " LTD." just above is removed anywhere.
            companyName = RemoveIfEndWith(companyName, " LTD", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " A/S", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " LSE", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " S.A.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " S A", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " IND.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " S.p.A", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " S R L", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " A G", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " PLC", StringComparison.InvariantCultureIgnoreCase);
            // From here on commas count as spaces, so a comma that stood before a suffix leaves
            // only a gap, and the final collapse closes it.
            companyName = ReplaceEx(companyName, ",", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " PTE.", "", StringComparison.InvariantCultureIgnoreCase);
            // The PTE, Inc, Corp and co groups each follow one shape. The token is dropped before
            // a dot, and it is replaced by one space when a space follows it. Before "(" or "/" it
            // is dropped but the delimiter is kept, and at the very end of the name it is removed.
            // For example, "Acme Pte (SG)" becomes "Acme (SG)". The as, ab and ag groups use only
            // some of these forms. A word that merely starts with these letters, such as "
            // Incoming", matches none of them.
            companyName = ReplaceEx(companyName, " PTE ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " PTE(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " PTE/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " pte", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ", Inc.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",Inc.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ".Inc.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",Inc", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Inc.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Inc-", "-", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Inc ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Inc(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Inc/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " inc", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ", Incorporated", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",Incorporated", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Incorporated", "", StringComparison.InvariantCultureIgnoreCase);
            // "Corporation of" is parked as a placeholder so the " Corporation" removal on the
            // next line cannot cut it, and "Acme Corporation of X" stays whole. The restore writes
            // the fixed casing "Corporation of", so "CORPORATION OF" comes back as "Corporation
            // of".
            companyName = ReplaceEx(companyName, "Corporation of", "######", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Corporation", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "######", "Corporation of", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Corp.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Corp ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Corp(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " Corp/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " corp", StringComparison.InvariantCultureIgnoreCase);
            // These placeholders shield "& co", "and co" and "&co" from the " co" removals below.
            // Without them, "Smith & Co." would be cut to "Smith &". With them, it comes through
            // as "Smith & co.".
            companyName = ReplaceEx(companyName, "& co", "#####", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "and co", "@@@@@", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "&co", "$$$$$", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " co.", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " co ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " co(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " co/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " co", StringComparison.InvariantCultureIgnoreCase);
            // The restore writes the lowercase forms, so "Smith & Co" ends as "Smith & co".
            companyName = ReplaceEx(companyName, "#####", "& co", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "@@@@@", "and co", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, "$$$$$", "&co", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " as ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " as(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " as/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " as", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " sa", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ab(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ab/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " ab", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ag ", " ", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ag(", "(", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " ag/", "/", StringComparison.InvariantCultureIgnoreCase);
            companyName = RemoveIfEndWith(companyName, " ag", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, " .", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = ReplaceEx(companyName, ",", "", StringComparison.InvariantCultureIgnoreCase);
            companyName = companyName.Trim();
            // The trim runs first, and then every run of whitespace becomes one space. This
            // collapse is what turns "A, B" into "A B", since the comma-to-space step leaves it as
            // "A  B".
            companyName = Regex.Replace(companyName, @"\s+", " ");
            return companyName;
        }
        /// <summary>
        /// Replaces every non-overlapping match of oldValue, left to right under the given
        /// comparison, by copying the text between matches and appending newValue. The search
        /// continues in the original string, so inserted text is never matched again. For example,
        /// "aaa" with "aa" replaced by "b" gives "ba". oldValue must be non-empty, because an empty
        /// pattern matches at the same index forever. Every call in this class passes a non-empty
        /// pattern.
        /// </summary>
        private static string ReplaceEx(string str, string oldValue, string newValue, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            StringBuilder sb = new StringBuilder();

            int previousIndex = 0;
            int index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                index += oldValue.Length;

                previousIndex = index;
                index = str.IndexOf(oldValue, index, comparison);
            }
            sb.Append(str.Substring(previousIndex));

            return sb.ToString();
        }
        private static string RemoveIfEndWith(string str, string val, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            // Takes the last match and accepts it only if it reaches exactly to the end of the
            // string, so a single call removes at most one trailing occurrence. "Acme Ltd" loses "
            // Ltd", while "Acme Ltd Group" is returned unchanged.
            int index = str.LastIndexOf(val, comparison);
            if (index != -1 && index + val.Length == str.Length)
            {
                return str.Substring(0, index);
            }

            return str;
        }
    }
}
