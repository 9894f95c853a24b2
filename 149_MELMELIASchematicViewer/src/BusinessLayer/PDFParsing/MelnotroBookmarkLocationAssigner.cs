namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    #region using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using MELMELIA.Collections;

    #endregion using directives

    /// <summary>
    /// Assigns annotations to a list of valid annotation targets using a number of techniques
    /// intended to resolve likely miss-assigned annotations.
    /// </summary>
    /// <remarks>This assigner is intended to be for Melnotro generated schematics. Assignments created by
    /// the earlier <see cref="NearestNeighbourLocationAssigner"/> change this assigner will attempt to
    /// resolve in the resulting output is likely (not exhaustive) to be:
    ///
    /// Example:
    /// JTAG_3 (452 <=> 335)
    /// VTREF I (387 <=> 344)
    /// VTREF I (344 <=> 387)
    /// VCC I (249 <=> 301)
    /// </remarks>
    internal class MelnotroBookmarkLocationAssigner : IEnumerable<AnnotationBookmarkAssignment>
    {
        private const double IgnoreDistanceThreshold = 50.0;
        private const double MaxJumpDistanceThreshold = 35.0;
        private const double MaximumConflictDistanceThreshold = 30.0;

        public bool HasConflicts => m_conflicts.Count != 0;

        private readonly HashSet<string> m_seenRefs = new HashSet<string>();
        private readonly HashSet<string> m_conflicts = new HashSet<string>();
        private readonly List<AnnotationBookmarkAssignment> m_assignments = new List<AnnotationBookmarkAssignment>();
        private HashSet<string> m_unusedBookmarks = new HashSet<string>();

        public MelnotroBookmarkLocationAssigner(List<AnnotationBookmarkAssignment> assignments)
        {
            // The assigner keeps the caller's list itself rather than a copy, so removals made
            // here also shrink the caller's list.
            m_assignments = assignments;
        }

        /// <summary>
        /// Resolves any areas where there is more than one annotation assigned to the same bookmark.
        /// </summary>
        public void ResolveAllConflicts()
        {
            // Remove annoation labels that are a really long way to any bookmark
            RemoveAnnotationsTooFarFromBookmarks();

            int bookmarkCount = m_assignments.Count;
            var recursionCount = 0;
            // This has to run before GetUnusedbookmarks, because that call reads m_seenRefs, which
            // is rebuilt here.
            CheckForConflicts();

            // Lets see if we can resolve the conflict(s)
            while (true)
            {
                var arrangedAtLeastOnce = false;
                // The pass count is capped at the number of assignments left after the far-away
                // removal. This bounds the loop even if each pass keeps shuffling references
                // without clearing the conflicts.
                if (m_conflicts.Count == 0 || recursionCount > bookmarkCount)
                {
                    break;
                }

                // The unused set is rebuilt every pass because the previous pass moved assignments
                // onto bookmarks that were free.
                m_unusedBookmarks = GetUnusedbookmarks().ToSet();

                ILookup<string, AnnotationBookmarkAssignment> conflicts =
                    m_assignments.Where(c => m_conflicts.Contains(c.CurrentReference))
                        .ToLookup(
                            c => c.CurrentReference,
                            c => c);

                // With conflicts and no free bookmark, no chain can end anywhere. So in each
                // conflicting group the furthest annotation is dropped, if it is at least 30 away,
                // and resolution stops.
                if (conflicts.Count != 0 && m_unusedBookmarks.Count == 0)
                {
                    RemoveFurthestConflictingAnnotation(conflicts);
                    break;
                }

                foreach (IGrouping<string, AnnotationBookmarkAssignment> conflict in conflicts)
                {
                    // Only one group is rearranged per pass. A chain can change references in
                    // other groups, so conflicts are recomputed before the next group is tried.
                    arrangedAtLeastOnce = TryResolveConflicts(conflict);

                    if (arrangedAtLeastOnce)
                    {
                        break;
                    }
                }

                recursionCount++;
                CheckForConflicts();

                // If no group could be rearranged, another pass would see the same state, so the
                // loop stops here.
                if (!arrangedAtLeastOnce || m_conflicts.Count == 0)
                {
                    break;
                }
            }

            // Sometimes conflicts may be resolved but the total distance is actually greater than it was before conflict resolution attempt.
            // In this case switch back if the effected assigned annotations are close to the bookmarks they've been switched to.
            SwitchAssignmentsWhereTotalDistanceIsReduced();
            // The swaps can change references, so conflicts are recomputed and HasConflicts
            // matches the final assignments.
            CheckForConflicts();
        }

        #region Attribute principals

        private void RemoveAnnotationsTooFarFromBookmarks()
        {
            // The comparison is strict, so an annotation exactly 50 away is kept.
            m_assignments.RemoveAll(c => c.CurrentDistance > IgnoreDistanceThreshold);
        }

        private void CheckForConflicts()
        {
            m_seenRefs.Clear();
            m_conflicts.Clear();

            foreach (AnnotationBookmarkAssignment assignment in m_assignments)
            {
                // HashSet.Add returns false for a reference already seen. The second and later
                // claimants therefore mark that reference as conflicting.
                if (!m_seenRefs.Add(assignment.CurrentReference))
                {
                    m_conflicts.Add(assignment.CurrentReference);
                }
            }
        }

        /// <summary>
        /// Finds bookmarks that are not referenced by any <see cref="AnnotationBookmarkAssignment"/>
        /// </summary>
        /// <returns>Enumerable list of unused bookmarks</returns>
        public IEnumerable<string> GetUnusedbookmarks()
        {
            // This relies on m_seenRefs being current, so call it only after CheckForConflicts.
            return m_assignments.SelectMany(x => x.GetMissingBookmarks(m_seenRefs)).Distinct();
        }

        private void RemoveFurthestConflictingAnnotation(IEnumerable<IEnumerable<AnnotationBookmarkAssignment>> conflicts)
        {
            foreach (IEnumerable<AnnotationBookmarkAssignment> conflict in conflicts)
            {
                double furthest = conflict.Max(x => x.CurrentDistance);

                // A group whose furthest member is under 30 is left unchanged and stays in
                // conflict.
                if (furthest >= MaximumConflictDistanceThreshold)
                {
                    // The comparison is with the exact value Max returned from the same sequence,
                    // so a match always exists. When tied, the first member is removed.
                    AnnotationBookmarkAssignment objToremove = conflict.FirstOrDefault(x => x.CurrentDistance == furthest);
                    m_assignments.Remove(objToremove);
                }
            }
        }

        #endregion Attribute principals

        private bool TryResolveConflicts(IGrouping<string, AnnotationBookmarkAssignment> conflict)
        {
            ///<see href="https://stackoverflow.com/a/17355347"/>
            List<List<(AnnotationBookmarkAssignment annot, int index)>> assignmentChain = conflict
                                                                                          .Select(c => FindConflictResolutionChanges(c))
                                                                                          .Where(c => c.Count > 0)
                                                                                          .ToList();

            // Multi-step moves are tried only when no member of the group has a single-step chain.
            // Close moves are preferred to longer jumps.
            if (assignmentChain.Count == 0)
            {
                assignmentChain.AddRange(
                    conflict.Select(c => FindConflictResolutionChanges(c, true))
                            .Where(c => c.Count > 0));
            }

            if (assignmentChain.Count != 0)
            {
                List<double> totals = assignmentChain.Select(x => GetTotalDistanceChange(x)).ToList();
                // The chain that adds the least total distance wins; on a tie, the earliest chain
                // is used.
                int lowestTotalIndex = totals.IndexOf(totals.Min());

                List<(AnnotationBookmarkAssignment annot, int index)> lowestTotalChain = assignmentChain[lowestTotalIndex];

                // We have our target chain. So now just adjust assigned indexes
                foreach ((AnnotationBookmarkAssignment annot, int index) in lowestTotalChain)
                {
                    annot.AssignToIndex(index);
                }

                // There must be an unused bookmark on the end of the conflict resolution chain.
                var unusedLabel = lowestTotalChain[lowestTotalChain.Count - 1].annot.CurrentReference;
                // After AssignToIndex, the last link refers to the bookmark that was free.
                // Removing it keeps the unused set in step with the new assignments.
                m_unusedBookmarks.Remove(unusedLabel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the total change in distance if every annotation in <paramref name="toSum"/> is assigned to its new index.
        /// </summary>
        private static double GetTotalDistanceChange(List<(AnnotationBookmarkAssignment annot, int index)> toSum)
        {
            // Each term is the change for one annotation's move, so a negative total means the
            // chain shortens distances overall.
            return toSum.Sum(x => x.annot.DistanceChangeToIndex(x.index));
        }

        /// <summary>
        /// Recursive method that finds changes in a start annotation could mean to a chain of other annotations
        /// that might require changed to resolve the original assigned annotations problem.
        /// </summary>
        /// <returns>A list of changes, may be empty if it failed to find a solution</returns>
        private List<(AnnotationBookmarkAssignment annot, int index)> FindConflictResolutionChanges(AnnotationBookmarkAssignment start,
                                                                                                    bool moveMoreThanOneStep = false)
        {
            var assignmentChain = new List<(AnnotationBookmarkAssignment annot, int index)>();
            var seenRefs = new HashSet<string>();
            // The start's own bookmark is seeded as seen, so a chain that leads back to it is
            // treated as a loop and abandoned.
            seenRefs.Add(start.CurrentReference);
            var nextBookmarkReference = start.CurrentReference;
            AnnotationBookmarkAssignment currentAssignment = start;

            while (true)
            {
                int newIndex;

                // A free bookmark ends the chain at once, and nobody else has to move.
                if (CanAllocateToUnusedBookmark(currentAssignment, moveMoreThanOneStep, out newIndex))
                {
                    // We've found a free label that we can assign to rather than keep fighting over this one
                    assignmentChain.Add((currentAssignment, newIndex));
                    return assignmentChain;
                }

                newIndex = this.DetermineNextAssignmentIndexChange(currentAssignment, seenRefs, moveMoreThanOneStep);

                // An index past the end means this annotation has no further candidate. The whole
                // chain fails.
                if (newIndex >= currentAssignment.Count)
                {
                    break;
                }

                nextBookmarkReference = currentAssignment[newIndex];

                if (seenRefs.Contains(nextBookmarkReference))
                {
                    // We've found a loop, and need to exit out and try again with a different start.
                    break;
                }

                seenRefs.Add(nextBookmarkReference);
                // The move is recorded before checking who holds the target, because the chain
                // applies every link, including this one.
                assignmentChain.Add((currentAssignment, newIndex));

                var nextAssignmentsUsingBookmarkToChangeTo = m_assignments
                                                            .Where(s => s.CurrentReference == nextBookmarkReference).ToList();

                // Nobody holds the target bookmark, so it was effectively free and the chain is
                // complete.
                if (nextAssignmentsUsingBookmarkToChangeTo.Count == 0)
                {
                    return assignmentChain;
                }

                // Someone already holds the target. One of the holders must move next, and the
                // walk continues from it.
                currentAssignment = SelectNextConflictingAssignmentToChange(nextAssignmentsUsingBookmarkToChangeTo);
            }

            // An empty list signals failure; callers filter these out with Count > 0.
            return new List<(AnnotationBookmarkAssignment annot, int index)>(0);
        }

        /// <summary>
        /// Determines if the provided <paramref name="assignment"/> has the possibility of being assigned to an
        /// available bookmark
        /// </summary>
        /// <param name="assignment">The object to assess</param>
        /// <param name="multipleIndexChange">Used to determine if we should look further afield to assign, used when objects are trying to change assignment</param>
        /// <param name="newIndex">If a new assignment can be found this will store it, otherwise it will have the existing assigned index index</param>
        private bool CanAllocateToUnusedBookmark(AnnotationBookmarkAssignment assignment, bool multipleIndexChange, out int newIndex)
        {
            bool NextFurtherestBookmarkIsUnused()
            {
                // The bounds check must come first, or indexing past the last candidate would
                // throw.
                return assignment.Count > assignment.AssignedIndex + 1 &&
                       m_unusedBookmarks.Contains(assignment[assignment.AssignedIndex + 1]);
            }

            bool NextClosestBookmarkIsUnused()
            {
                // At index 0 there is no closer candidate, so the lookup is skipped.
                return assignment.AssignedIndex != 0 && m_unusedBookmarks.Contains(assignment[assignment.AssignedIndex - 1]);
            }

            var freeLabelChange = false;
            newIndex = assignment.AssignedIndex;

            // The next further bookmark is checked before the next closer one, so a tie in
            // availability moves the annotation outward.
            if (NextFurtherestBookmarkIsUnused())
            {
                newIndex = assignment.AssignedIndex + 1;
                freeLabelChange = true;
            }
            else if (NextClosestBookmarkIsUnused())
            {
                newIndex = assignment.AssignedIndex - 1;
                freeLabelChange = true;
            }
            else
            {
                // Jumps to any free bookmark are considered only on the multi-step retry.
                if (multipleIndexChange && HasAcceptableAssignmentChangeToUnused(assignment, out string labelToSetTo))
                {
                    newIndex = assignment.IndexOfBookmark(labelToSetTo);
                    freeLabelChange = true;
                }
            }

            return freeLabelChange;
        }

        private bool HasAcceptableAssignmentChangeToUnused(AnnotationBookmarkAssignment obj, out string labelToSetTo)
        {
            labelToSetTo = null;
            IEnumerable<string> nearlySelected = m_unusedBookmarks.Where(ul => obj.IsNearBookmark(ul));

            if (!nearlySelected.Any())
            {
                return false;
            }

            // Among nearby free bookmarks the closest is picked; on a tie, the first in set order
            // is used.
            double minDistToUnused = nearlySelected.Min(ul => obj.TotalDistanceToBookmark(ul));
            labelToSetTo = nearlySelected.FirstOrDefault(u => obj.TotalDistanceToBookmark(u) == minDistToUnused);

            // A jump is accepted if it is short, or if it adds under 10 to the current distance.
            // For example, current 40 and candidate 48 is accepted even though 48 is above 35.
            return minDistToUnused < MaxJumpDistanceThreshold || minDistToUnused - obj.CurrentDistance < 10;
        }

        /// <summary>
        /// Determines which direction assigned index should change for a bookmark to minimise the movement of annotations,
        /// or keep moving in the same direction to resolve non circular after three or more steps.
        /// </summary>
        /// <returns>The index of the bookmark</returns>
        private int DetermineNextAssignmentIndexChange(AnnotationBookmarkAssignment assignment, HashSet<string> seenRefs, bool moveMultipleSteps)
        {
            // The default is one step further out, used only when the annotation already sits on
            // its closest candidate.
            int nextAssignmentIndex = assignment.AssignedIndex + 1;

            bool MustJumpToAvoidSeenReference(AnnotationBookmarkAssignment nextAnnot)
            {
                if (nextAssignmentIndex >= assignment.Count)
                {
                    return false;
                }

                string nextAssignedRef = assignment[nextAssignmentIndex];

                return seenRefs.Contains(nextAssignedRef) && nextAnnot.Count > nextAnnot.AssignedIndex + 2;
            }

            bool TryDifferentStartingChange()
            {
                // Exactly one seen reference means this is the first link of the chain.
                return moveMultipleSteps && seenRefs.Count == 1;
            }

            // An annotation not at index 0 always steps one closer; the two-step jump is
            // considered only from index 0.
            if (assignment.AssignedIndex != 0)
            {
                nextAssignmentIndex = assignment.AssignedIndex - 1;
            }
            else if (assignment.Count > assignment.AssignedIndex + 2 &&
                     (MustJumpToAvoidSeenReference(assignment) || TryDifferentStartingChange()))
            {
                string secondNextRef = assignment[assignment.AssignedIndex + 2];

                // The two-step jump is taken only when that bookmark is under 20 away. Otherwise
                // the single step outward stands.
                if (assignment.TotalDistanceToBookmark(secondNextRef) < 20)
                {
                    nextAssignmentIndex = assignment.AssignedIndex + 2;
                }
            }

            return nextAssignmentIndex;
        }

        /// <summary>
        /// Goes through a list of conflicting annotations and determines which one should be changed
        /// to have the next best chance of resolving the conflict. Priority is given to annotations
        /// that are not already at the beginning of their list of possible bookmarks, or if they are
        /// the one that's furthest away from its enxt neighbour (this minimises the potential increased
        /// distance due to the conflict resolution taking place).
        /// </summary>
        /// <param name="conflictingAssignments">List of conflicting annotations</param>
        /// <returns> The conflicting annotation to change</returns>
        private AnnotationBookmarkAssignment SelectNextConflictingAssignmentToChange(List<AnnotationBookmarkAssignment> conflictingAssignments)
        {
            if (conflictingAssignments.Count == 1)
            {
                return conflictingAssignments[0];
            }

            // Try to find an annotation that we can now move to a different label
            AnnotationBookmarkAssignment assignment = conflictingAssignments.FirstOrDefault(x => x.AssignedIndex != 0);

            if (assignment != null)
            {
                return assignment;
            }
            else
            {
                //Try to find the one who's in the best position to need minimal changes to resolve the conflict
                double min = conflictingAssignments.Min(c => c.DistanceToNextFurtherstBookmark());

                // All holders are at index 0, so the one whose next candidate is nearest is moved.
                // Ties go to the first.
                return conflictingAssignments.FirstOrDefault(c => c.DistanceToNextFurtherstBookmark() == min);
            }
        }

        /// <summary>
        /// If two separate annotations are close to the bookmark the other one is currently assigned to.
        /// Generally this is because the second one has had to move because of a conflict elsewhere in
        /// the list of possible bookmarks for the current annotation. But it's overall distance looked at
        /// in isolation meant it was the best candidate to move to resolve the conflicht. In reality it's
        /// is better overall if these two just swapped there assignment to the bookmarks they are close to.
        /// </summary>
        private void SwitchAssignmentsWhereTotalDistanceIsReduced()
        {
            foreach (AnnotationBookmarkAssignment annotAssignment in m_assignments)
            {
                // Index 0 is the annotation's closest candidate, so a swap could not bring it
                // nearer.
                if (annotAssignment.AssignedIndex == 0)
                {
                    // This is the best possible assignment already, nothing to optimize.
                    continue;
                }

                bool WhatIsCurrentlyAssignedToThisBookmark(AnnotationBookmarkAssignment s)
                {
                    // Both annotations must be near each other's bookmark. An annotation never
                    // pairs with itself.
                    return !s.Equals(annotAssignment) && s.IsNearBookmark(annotAssignment.CurrentReference) &&
                           annotAssignment.IsNearBookmark(s.CurrentReference);
                }

                IEnumerable<AnnotationBookmarkAssignment> possibleConflictAssignments =
                    m_assignments.Where(WhatIsCurrentlyAssignedToThisBookmark);

                if (!possibleConflictAssignments.Any())
                {
                    // This is good, no suspected conflicts.
                    continue;
                }

                // Of several possible partners, the one whose swapped total is smallest is chosen.
                AnnotationBookmarkAssignment temp =
                    possibleConflictAssignments
                       .OrderBy(ps => getSumDistanceForBothAssignedToPotentiallyAlternativeBookmark(annotAssignment, ps)).First();

                double annotTotal = Math.Abs(annotAssignment.CurrentDistance + temp.CurrentDistance);
                double tempTotal = getSumDistanceForBothAssignedToPotentiallyAlternativeBookmark(annotAssignment, temp);

                // Only swap the two assignments when doing so reduces the combined distance.
                if (tempTotal < annotTotal)
                {
                    // The reference is saved first because SetToBookmark changes CurrentReference,
                    // which the partner still needs.
                    string currentReferenceToSet = annotAssignment.CurrentReference;
                    annotAssignment.SetToBookmark(temp.CurrentReference);
                    temp.SetToBookmark(currentReferenceToSet);
                }
            }
        }

        /// <summary>
        /// Gets the total of both <paramref name="first"/>'s distance to the <see cref="AnnotationBookmarkAssignment.CurrentReference"/>
        /// of the <paramref name="second"/> <see cref="AnnotationBookmarkAssignment"/> and <paramref name="second"/>'s distance to the <see cref="AnnotationBookmarkAssignment.CurrentReference"/>
        /// of the <paramref name="first"/> <see cref="AnnotationBookmarkAssignment"/>.
        /// </summary>
        private static double getSumDistanceForBothAssignedToPotentiallyAlternativeBookmark(AnnotationBookmarkAssignment first,
                                                                                            AnnotationBookmarkAssignment second)
        {
            // This is the total after a hypothetical swap: each annotation measured against the
            // other's current bookmark.
            double firstTotal = first.TotalDistanceToBookmark(second.CurrentReference);
            double secondTotal = second.TotalDistanceToBookmark(first.CurrentReference);
            double total = firstTotal + secondTotal;

            return total;
        }

        #region IEnumerable

        public IEnumerator<AnnotationBookmarkAssignment> GetEnumerator()
        {
            return m_assignments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable
    }
}
