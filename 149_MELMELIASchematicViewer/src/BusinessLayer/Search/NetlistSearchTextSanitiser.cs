/*
 * Turns text the user selected into a term that the netlist search accepts.
 * FindValidNetlistSearchTerm tries the whole text first, then each candidate from
 * GetPossibleSearchTermsFromText in turn, and returns the first one the controller matches, or
 * null. The candidates are produced lazily: the pieces split on spaces and newlines first, then
 * for each piece, when the viewer has these bookmarks, a bookmark-style extraction or the nearest
 * project net by Levenshtein distance, then a letters-then-digits reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    internal class NetlistSearchTextSanitiser
    {
        /// <summary>
        /// One or more letters followed by one or more digits, case-insensitive; for "(C5)" the
        /// match is "C5".
        /// </summary>
        private const string DeviceMatch = "([A-Z]+[0-9]+)";
        private const float ThresholdRatioOfStringLengthToScore = 1.5f;

        private readonly INetlistSearchController m_netListSearchController;
        private readonly IBoardQueryController m_boardQueryController;
        private readonly string m_boardName;

        public NetlistSearchTextSanitiser(INetlistSearchController searchController,
            IBoardQueryController boardQueryController, string boardName)
        {
            m_netListSearchController = searchController;
            m_boardQueryController = boardQueryController;
            m_boardName = boardName;
        }

        public string FindValidNetlistSearchTerm(string text)
        {
            bool MatchesANetlistEntry(string toCheck)
            {
                return m_netListSearchController.HasMatchingNetlistElement(toCheck);
            }

            if (MatchesANetlistEntry(text))
            {
                return text;
            }

            foreach (var possibleMatch in GetPossibleSearchTermsFromText(text))
            {
                if (MatchesANetlistEntry(possibleMatch))
                {
                    return possibleMatch;
                }
            }

            return null;
        }

        /// <summary>
        /// Because this is lazy, the net list is fetched only if no split piece matched.
        /// </summary>
        private IEnumerable<string> GetPossibleSearchTermsFromText(string selectedText)
        {
            if (string.IsNullOrEmpty(selectedText))
            {
                yield break;
            }

            var parts =
                selectedText.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var part in parts)
            {
                yield return part.Trim();
            }

            var nets = m_boardQueryController.GetNetDecriptors(m_boardName).Select(n => n.NetName).ToList();
            var hasMelnotroBookmarks = m_netListSearchController.HasMelnotroBookmarks;

            foreach (var part in parts)
            {
                if (hasMelnotroBookmarks)
                {
                    foreach (var result in HandleMelnotroSpecificCases(part, nets))
                    {
                        yield return result;
                    }
                }

                if (FindComponentReference(part, out string compRefMatch))
                {
                    yield return compRefMatch;
                }
            }
        }

        private IEnumerable<string> HandleMelnotroSpecificCases(string part, List<string> nets)
        {
            if (IsPossibleMelnotroBookmark(part, nets, out string bookmarkString))
            {
                yield return bookmarkString;
            }
            else
            {
                //this is a "hail-mary" - Melnotro nets can be arbitrarily long so look for something similar
                var projectResult = FindSuitableNetMatchInProject(part, nets);
                if (projectResult != null)
                {
                    yield return projectResult;
                }
            }
        }

        /// <summary>
        /// minScore starts at the part's length, so only a net closer than that can be chosen, and
        /// ties keep the first one. For a match to be accepted, the summed lengths divided by twice
        /// the distance must exceed 1.5. Example: lengths 8 and 8 with distance 5 give 16/10 = 1.6,
        /// which is accepted; distance 6 gives 1.33, which is rejected. An empty part never
        /// matches.
        /// </summary>
        private string FindSuitableNetMatchInProject(string part, List<string> nets)
        {
            int minScore = part.Length;
            string bestMatch = "";

            bool IsSuitableMatch()
            {
                // A distance of 0 divides by zero in float arithmetic, giving infinity, so an
                // exact match is always accepted.
                return ((float)(part.Length + bestMatch.Length) / (2.0f*minScore)) > ThresholdRatioOfStringLengthToScore; 
            }
            
            foreach (var netName in nets)
            {
                var score = LevenshteinDistance.GetDistance(part, netName);

                if (score < minScore)
                {
                    minScore = score;
                    bestMatch = netName;
                }
            }

            if (bestMatch != "" && IsSuitableMatch())
            {
                return bestMatch;
            }

            return null;
        }

        /// <summary>
        /// Tries the component, pin and net forms in that order. The net form returns true even
        /// when no project net is close enough, so HandleMelnotroSpecificCases then skips its
        /// whole-part fuzzy search.
        /// </summary>
        private bool IsPossibleMelnotroBookmark(string textToCheck, List<string> nets, out string foundReference)
        {
            foundReference = "";

            if (MelnotroBookmarkElementExtractor.IsPotentialComponentElement(textToCheck, out foundReference))
            {
                return true;
            }

            if (MelnotroBookmarkElementExtractor.IsPotentialPinElement(textToCheck, out foundReference, out string _))
            {
                return true;
            }

            if (MelnotroBookmarkElementExtractor.IsPotentialNetElement(textToCheck, out string netName))
            {
                var projectResult = FindSuitableNetMatchInProject(netName, nets);
                if (projectResult != null)
                {
                    foundReference = projectResult;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first letters-then-digits run in the text; reference is empty when there is
        /// none.
        /// </summary>
        private static bool FindComponentReference(string toCheck, out string reference)
        {
            reference = "";
            var match = Regex.Match(toCheck, DeviceMatch,
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            if (match.Success)
            {
                reference = match.Groups[1].Value;
                return true;
            }

            return false;
        }
    }
}
