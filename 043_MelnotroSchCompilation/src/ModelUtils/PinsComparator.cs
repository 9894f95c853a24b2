/*
 * Pairs the pin occurrences of a second snapshot with those of a first that share a Layer2Id, and
 * records removed, updated and added Layer3Id occurrence ids in a ComparisonResult. A set-2
 * occurrence pairs when its id is still empty and both its hierarchy path and its project variant
 * description, compared ignoring case, equal those of the set-1 occurrence. The paired set-2
 * occurrence then takes over the set-1 id. Occurrences left over in set 2 are passed to
 * BaseObjectComparator with the added-pins list, and the result is true only when all three pin
 * lists are empty afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class PinsComparator
    {
        public static bool Compare(IReadOnlyDictionary<Layer2Id, List<PinInfo>> pinIdToOccurrences1, IReadOnlyDictionary<Layer2Id, List<PinInfo>> pinIdToOccurrences2, ISchematicsCollection schematics1, ISchematicsCollection schematics2,
            ComparisonResult comparisonResult, CompareVisitor layer2CompareVisitor)
        {
            // remove / update
            foreach (KeyValuePair<Layer2Id, List<PinInfo>> pinIdToOccurrencesPair1 in pinIdToOccurrences1)
            {
                if (pinIdToOccurrences2.TryGetValue(pinIdToOccurrencesPair1.Key, out List<PinInfo> occurrences2))
                {
                    foreach (PinInfo occurrence1 in pinIdToOccurrencesPair1.Value)
                    {
                        bool hasMatchingOccurrence = false;
                        // The lazy Where skips pins that already received an id in this pass, so
                        // each set-2 pin pairs at most once.
                        foreach (PinInfo occurrence2 in occurrences2.Where(pin => pin.Id.Equals(Layer3Id.Empty)))
                        {
                            if (occurrence1.HierarchyPath.Equals(occurrence2.HierarchyPath) && occurrence1.GetProjectVariantDescription().Equals(occurrence2.GetProjectVariantDescription(), StringComparison.OrdinalIgnoreCase))
                            {
                                hasMatchingOccurrence = true;
                                occurrence2.Id = occurrence1.Id;
                                if (!Compare(occurrence1, occurrence2, schematics1, schematics2, layer2CompareVisitor))
                                    comparisonResult.UpdatedPinsOccurrencesIds.Add(occurrence1.Id);
                                break;
                            }
                        }

                        if (!hasMatchingOccurrence)
                            comparisonResult.RemovedPinsOccurrencesIds.Add(occurrence1.Id);
                    }
                }
                else
                {
                    comparisonResult.RemovedPinsOccurrencesIds.AddRange(pinIdToOccurrencesPair1.Value.Select(occurrence => occurrence.Id));
                }
            }

            BaseObjectComparator.AssignIdsWhereTheyAreMissing(pinIdToOccurrences2, comparisonResult.AddedPinsOccurrencesIds);
            return comparisonResult.AddedPinsOccurrencesIds.Count == 0 && comparisonResult.UpdatedPinsOccurrencesIds.Count == 0 && comparisonResult.RemovedPinsOccurrencesIds.Count == 0;
        }
        
        /// <summary>
        /// PinInfo.Equals must hold first. Only then are the schematics set on the visitor and its
        /// pin comparer, called with false, asked to compare the two pin values; the current object
        /// of the visitor is not changed here.
        /// </summary>
        private static bool Compare(PinInfo pinInfo1, PinInfo pinInfo2, ISchematicsCollection schematics1, ISchematicsCollection schematics2, CompareVisitor layer2CompareVisitor)
        {

            if (pinInfo1.Equals(pinInfo2))
            {
                layer2CompareVisitor.SetSchematics(pinInfo1.Value.GetSchematic(schematics1), pinInfo2.Value.GetSchematic(schematics2));
                return layer2CompareVisitor.GetPinsComparer(false).Equals(pinInfo1.Value, pinInfo2.Value);
            }

            return false;
        }
    }
}
