/*
 * Tracks which warnings the user has hidden and which are currently present, both keyed by each
 * warning's unique identifier string. Only HiddenWarnings and CheckTermination are public and
 * marked for XML serialization; the set of present warnings is private. Callers mark warnings
 * added or removed as they appear, and TidyHiddenWarnings then drops hidden identifiers with no
 * current occurrence, so it depends on that set being up to date.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.Errors {
    public class WarningManager {
        [XmlArray]
        public HashSet<string> HiddenWarnings { get; private set; } = new HashSet<string>();

        [XmlElement]
        public bool CheckTermination { get; set; }

        private readonly HashSet<string> m_warningsAdded = new HashSet<string>();

        public void HideWarnings(IEnumerable<Warning> warnings) {
            foreach (var warning in warnings) {
                HiddenWarnings.Add(warning.GetUniqueIdentifier());
            }
        }

        public void UnHideWarnings(IEnumerable<Warning> warnings) {
            foreach (var warning in warnings) {
                HiddenWarnings.Remove(warning.GetUniqueIdentifier());
            }
        }

        public void MarkWarningAdded(Warning warning) {
            m_warningsAdded.Add(warning.GetUniqueIdentifier());
        }

        public void MarkWarningsAdded(IEnumerable<Warning> warnings) {
            m_warningsAdded.AddRange(warnings.Select(w => w.GetUniqueIdentifier()));
        }

        public void MarkWarningRemoved(Warning warning) {
            m_warningsAdded.Remove(warning.GetUniqueIdentifier());
        }

        // Removes hidden warnings for which there are no more occurrences 
        public void TidyHiddenWarnings() {
            // Keeps only hidden identifiers that are still present, e.g. hidden {A,B} with present
            // {B,C} becomes {B}.
            HiddenWarnings = HiddenWarnings.Where(m_warningsAdded.Contains).ToSet();
        }

        public bool IsWarningAdded(Warning warning) {
            return m_warningsAdded.Contains(warning.GetUniqueIdentifier());
        }
    }
}
