/*
 * Tracks which of one annotation's candidate bookmark labels is currently chosen. The candidates
 * are kept as a list ordered from nearest to farthest, and the choice is an index into that list.
 * The index starts at the nearest candidate and only SetToBookmark or AssignToIndex can move it,
 * and only to a position that exists. The distance helpers let a caller compare the cost of moving
 * it.
 */
namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    using System.Collections.Generic;
    using System.Linq;

    internal class AnnotationBookmarkAssignment
    {
        public string AnnotationFunctionString { get; }
        private readonly IList<FoundBookmark> m_ClosestBookmarks;

        /// <summary>
        /// Reading this with an empty candidate list throws, so each instance needs at least one
        /// candidate; the parser drops annotations that have none.
        /// </summary>
        public string CurrentReference => m_ClosestBookmarks[AssignedIndex].Reference;
        public int AssignedIndex { get; private set; }
        public int Count => m_ClosestBookmarks.Count;
        public string this [int index] => m_ClosestBookmarks[index].Reference;

        public double CurrentDistance => m_ClosestBookmarks[AssignedIndex].DistanceFromAnnotation;

        public AnnotationBookmarkAssignment(string stringToParse, IList<FoundBookmark> closestBookmarksByDistance)
        {
            m_ClosestBookmarks = closestBookmarksByDistance;
            AnnotationFunctionString = stringToParse;
            AssignedIndex = 0;
        }

        public void SetToBookmark(string reference)
        {
            var matchIndex = IndexOfBookmark(reference);
            if (matchIndex != -1)
            {
                AssignedIndex = matchIndex;
            }
        }

        public int IndexOfBookmark(string bookmarkRef)
        {
            // When no label matches, FirstOrDefault yields the default struct, which IndexOf
            // normally does not find, so the result is -1; with duplicate labels the first
            // position wins.
            return m_ClosestBookmarks.IndexOf(m_ClosestBookmarks.FirstOrDefault(c => c.Reference == bookmarkRef));
        }

        public bool IsNearBookmark (string refToCheck)
        {
            return m_ClosestBookmarks.Any(ll => ll.Reference == refToCheck);
        }

        /// <summary>
        /// Gap between the chosen candidate and the next farther one, e.g. distances 3.0 and 7.5 at
        /// indices 0 and 1 give 4.5; at the last candidate nothing is farther and it returns 0.
        /// </summary>
        public double DistanceToNextFurtherstBookmark()
        {
            if (AssignedIndex >= m_ClosestBookmarks.Count - 1)
            {
                return 0;
            }
            return m_ClosestBookmarks[AssignedIndex + 1].DistanceFromAnnotation - m_ClosestBookmarks[AssignedIndex].DistanceFromAnnotation;
        }

        public bool AssignToIndex (int newIndex)
        {
            bool valid = ValidIndex(newIndex);
            if (valid)
            {
                AssignedIndex = newIndex;
            }
            return valid;
        }

        public double TotalDistanceToBookmark(string label)
        {
            var bookmark = m_ClosestBookmarks.FirstOrDefault(ls => ls.Reference == label);
            if (!bookmark.Equals(default(FoundBookmark)))
            {
                return bookmark.DistanceFromAnnotation;
            }
            // double.MaxValue for a label that is not a candidate, so it compares as farther than
            // any real distance.
            return double.MaxValue;
        }

        public IEnumerable<string> GetMissingBookmarks(HashSet<string> seenLabels)
        {
            // Lazily evaluated, so seenLabels is checked as it stands when the result is
            // enumerated.
            return m_ClosestBookmarks.Where(ll => !seenLabels.Contains(ll.Reference)).Select(ll => ll.Reference);
        }

        public double DistanceChangeToIndex(int index)
        {
            if (ValidIndex(index))
            {
                // Positive when the new candidate is farther: chosen at 3.0 and index 2 at 10.0
                // give 7.0; an out-of-range index gives double.MaxValue.
                return m_ClosestBookmarks[index].DistanceFromAnnotation - CurrentDistance;
            }
            return double.MaxValue;
        }

        public override string ToString()
        {
            return "(" + CurrentReference + ", " + CurrentDistance + ", length: " + m_ClosestBookmarks.Count + ")";
        }

        private bool ValidIndex(int index)
        {
            return index >= 0 && index < m_ClosestBookmarks.Count;
        }
    }

    /// <summary>
    /// Immutable pairing of a label text with its distance from one annotation.
    /// </summary>
    internal struct FoundBookmark
    {
        public string Reference { get; }
        public double DistanceFromAnnotation { get; }

        public FoundBookmark(string reference, double distanceFromLocation)
        {
            Reference = reference;
            DistanceFromAnnotation = distanceFromLocation;
        }

        public override string ToString()
        {
            return "" + Reference + " : " + DistanceFromAnnotation;
        }
    }
}
