/*
 * Compares two versions of a schematic design category by category and records in a
 * ComparisonResult which object occurrences were added, updated or removed. The public Compare
 * takes nine id-to-occurrences dictionaries from each ObjectsOccurrencesCollector and passes each
 * pair to the generic Compare with a per-category comparer. That comparer is CompareObjects for
 * most categories, and ComparePorts or CompareSheetEntries where linked objects must also line up.
 * The generic Compare pairs occurrences under the same Layer2Id and copies Layer3Ids from the
 * first collection onto matched occurrences of the second. A single CompareVisitor is shared by
 * all comparisons and given the relevant schematics before each use.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class ObjectsComparator
    {
        /// <summary>
        /// Returns true only if no category reports an added, updated or removed occurrence; the
        /// details go into comparisonResult. Ids on the second collector's occurrences are changed
        /// as a side effect.
        /// </summary>
        public static bool Compare(ObjectsOccurrencesCollector objectsOccurrencesCollector1,
                                   ObjectsOccurrencesCollector objectsOccurrencesCollector2,
                                   ISchematicsCollection schematics1,
                                   ISchematicsCollection schematics2,
                                   ComparisonResult comparisonResult,
                                   CompareVisitor layer2CompareVisitor)
        {
            var allObjectsEqual = Compare(objectsOccurrencesCollector1.GetConnectionLinkIdToOccurrences(),
                                          objectsOccurrencesCollector2.GetConnectionLinkIdToOccurrences(), schematics1,
                                          schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            // Uses &= rather than && so that every category is still processed after a difference
            // is found. Each call also fills comparisonResult and assigns ids, so short-circuiting
            // would drop results.
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetNetLabelIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetNetLabelIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetCrossSheetIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetCrossSheetIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            // Ports use ComparePorts, which also checks the sheet entry each port is linked to
            // before comparing the port itself.
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetPortIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetPortIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, ComparePorts);
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetPowerObjectIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetPowerObjectIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            // Sheet entries use CompareSheetEntries, which is the mirror of ComparePorts and
            // checks the linked port.
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetSheetEntryIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetSheetEntryIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareSheetEntries);
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetDirectiveObjectIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetDirectiveObjectIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetBusEntryIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetBusEntryIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            allObjectsEqual &= Compare(objectsOccurrencesCollector1.GetHarnessEntryIdToOccurrences(),
                                       objectsOccurrencesCollector2.GetHarnessEntryIdToOccurrences(), schematics1,
                                       schematics2, comparisonResult, layer2CompareVisitor, CompareObjects);
            
            return allObjectsEqual;
        }

        /// <summary>
        /// Within each Layer2Id, an occurrence from the first dictionary is paired with the first
        /// unclaimed occurrence of the second dictionary that it Equals. A paired occurrence with
        /// different content counts as updated. An occurrence left unpaired counts as removed, and
        /// so does every occurrence under a key missing from the second dictionary.
        /// </summary>
        private static bool Compare<T>(IReadOnlyDictionary<Layer2Id, List<T>> objectIdToOccurrences1,
                                       IReadOnlyDictionary<Layer2Id, List<T>> objectIdToOccurrences2,
                                       ISchematicsCollection schematics1,
                                       ISchematicsCollection schematics2,
                                       ComparisonResult comparisonResult,
                                       CompareVisitor layer2CompareVisitor,
                                       System.Func<T, T, ISchematicsCollection, ISchematicsCollection, CompareVisitor, bool> compareProvider)
            where T : ObjectInfo
        {
            // Results are collected locally first, so this category's emptiness check at the end
            // does not see entries added by other categories.
            var addedObjectsOccurrencesIds = new List<Layer3Id>();
            var updatedObjectsOccurrencesIds = new List<Layer3Id>();
            var removedObjectsOccurrencesIds = new List<Layer3Id>();
            
            foreach (var objectIdToOccurrences in objectIdToOccurrences1)
            {
                if (objectIdToOccurrences2.TryGetValue(objectIdToOccurrences.Key, out var occurrences2))
                {
                    foreach (var occurrence1 in objectIdToOccurrences.Value)
                    {
                        var occurrenceFound = false;
                        // Only occurrences still carrying Layer3Id.Empty are candidates, so a
                        // second occurrence is claimed at most once. For example, with A and B in
                        // the first list and A' in the second, where A equals A', A claims A'; B
                        // then finds no candidate and is recorded as removed.
                        foreach (var occurrence2 in occurrences2.Where(obj => obj.Id.Equals(Layer3Id.Empty)))
                        {
                            if (occurrence1.Equals(occurrence2))
                            {
                                occurrenceFound = true;
                                // Claiming copies the first occurrence's Id, so the pair shares
                                // one Layer3Id and the Where filter skips it from then on. The
                                // loop breaks right after this, so changing the filtered value
                                // during enumeration causes no problem.
                                occurrence2.Id = occurrence1.Id;

                                // A true result means the pair matched and its content is equal,
                                // so nothing is recorded for it.
                                if (compareProvider(occurrence1, occurrence2, schematics1, schematics2,
                                        layer2CompareVisitor))
                                {
                                    break;
                                }

                                // The pair matched by Equals, but the category comparer found a
                                // difference, so the occurrence is recorded as updated under the
                                // shared Id.
                                updatedObjectsOccurrencesIds.Add(occurrence1.Id);

                                break;
                            }
                        }

                        if (!occurrenceFound)
                        {
                            removedObjectsOccurrencesIds.Add(occurrence1.Id);
                        }
                    }
                }
                else
                {
                    // The Layer2Id does not exist in the second dictionary, so all of its
                    // occurrences are recorded as removed.
                    removedObjectsOccurrencesIds.AddRange(objectIdToOccurrences.Value.Select(occurrence => occurrence.Id));
                }
            }
            
            // Nothing in this method adds to the added list. At this point, occurrences of the
            // second dictionary that were never claimed still have Layer3Id.Empty, and this call
            // receives both the dictionary and the list.
            BaseObjectComparator.AssignIdsWhereTheyAreMissing(objectIdToOccurrences2, addedObjectsOccurrencesIds);

            comparisonResult.AddedObjectsOccurrencesIds.AddRange(addedObjectsOccurrencesIds);
            comparisonResult.UpdatedObjectsOccurrencesIds.AddRange(updatedObjectsOccurrencesIds);
            comparisonResult.RemovedObjectsOccurrencesIds.AddRange(removedObjectsOccurrencesIds);

            // True only when this category has no differences at all.
            return addedObjectsOccurrencesIds.Count == 0 && updatedObjectsOccurrencesIds.Count == 0 &&
                   removedObjectsOccurrencesIds.Count == 0;
        }
        
        /// <summary>
        /// Returns true only when both values have the expected runtime type and the comparer
        /// picked for the first object's Type reports them equal. A type mismatch ends in false.
        /// </summary>
        private static bool CompareObjects(ObjectInfo objectInfo1, ObjectInfo objectInfo2,
                                           ISchematicsCollection schematics1, ISchematicsCollection schematics2,
                                           CompareVisitor layer2CompareVisitor)
        {
            // The visitor is shared, so it is given each object's own schematic before every
            // comparison. Comparing objects from different sheets relies on this.
            layer2CompareVisitor.SetSchematics(objectInfo1.Value.GetSchematic(schematics1),
                                               objectInfo2.Value.GetSchematic(schematics2));

            switch (objectInfo1.Type)
            {
                // These three object types are all held as ConnectionLink values and are compared
                // by the visitor's ConnectionLink overload.
                case Rt_Schematic.TObjectId.eConnectionLink:
                case Rt_Schematic.TObjectId.eNetLabel:
                case Rt_Schematic.TObjectId.eCrossSheetConnector:
                    if (objectInfo1.Value is ConnectionLink connectionLink1
                        && objectInfo2.Value is ConnectionLink connectionLink2
                        && layer2CompareVisitor.Compare(connectionLink1, connectionLink2))
                    {
                        return true;
                    }
                    break;
                case Rt_Schematic.TObjectId.eSheetEntry:
                    if (objectInfo1.Value is SheetEntry sheetEntry1
                        && objectInfo2.Value is SheetEntry sheetEntry2
                        && layer2CompareVisitor.GetSheetEntriesComparer().Equals(sheetEntry1, sheetEntry2))
                    {
                        return true;
                    }
                    break;
                // Harness entries are compared with the pins comparer, called with false.
                case Rt_Schematic.TObjectId.eHarnessEntry:
                    if (objectInfo1.Value is HarnessEntry harnessEntry1
                        && objectInfo2.Value is HarnessEntry harnessEntry2
                        && layer2CompareVisitor.GetPinsComparer(false).Equals(harnessEntry1, harnessEntry2))
                    {
                        return true;
                    }
                    break;
                // Any other schematic object is compared by double dispatch. The first object is
                // stored in the visitor, the second accepts it, and the result is read from
                // EqualsObjects.
                default:
                    if (objectInfo1.Value is SchematicObject schematicObject1
                        && objectInfo2.Value is SchematicObject schematicObject2)
                    {
                        layer2CompareVisitor.SetObject(schematicObject1);
                        schematicObject2.Accept(layer2CompareVisitor);
                        if (layer2CompareVisitor.EqualsObjects)
                        {
                            return true;
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// A port's link must match before its content is compared. Both ports must have a
        /// LinkSheetEntry or both must lack one.
        /// </summary>
        private static bool ComparePorts(PortInfo portInfo1, PortInfo portInfo2,
                                         ISchematicsCollection schematics1, ISchematicsCollection schematics2,
                                         CompareVisitor layer2CompareVisitor)
        {
            if (portInfo1.LinkSheetEntry != null)
            {
                // Because && binds tighter than ||, this fails when the second link is missing, or
                // when both link Ids are set and differ. For example, a first link Id of X with a
                // second Id of Layer3Id.Empty passes on, while a second Id of Y fails.
                if (portInfo2.LinkSheetEntry == null
                    || !portInfo2.LinkSheetEntry.Id.Equals(Layer3Id.Empty)
                    && !portInfo1.LinkSheetEntry.Id.Equals(portInfo2.LinkSheetEntry.Id))
                {
                    return false;
                }
            }
            else if (portInfo2.LinkSheetEntry != null)
            {
                return false;
            }

            // The links are consistent, so the port itself is compared with the general rules.
            return CompareObjects(portInfo1, portInfo2, schematics1, schematics2, layer2CompareVisitor);
        }

        /// <summary>
        /// Same link check as ComparePorts, applied to the port that a sheet entry links to.
        /// </summary>
        private static bool CompareSheetEntries(SheetEntryInfo sheetEntryInfo1, SheetEntryInfo sheetEntryInfo2,
                                                ISchematicsCollection schematics1, ISchematicsCollection schematics2,
                                                CompareVisitor layer2CompareVisitor)
        {
            if (sheetEntryInfo1.LinkPort != null)
            {
                // The rule is the same as for ports: a missing second link or two differing set
                // Ids fail, while an unset second Id is not treated as a mismatch.
                if (sheetEntryInfo2.LinkPort == null
                || !sheetEntryInfo2.LinkPort.Id.Equals(Layer3Id.Empty)
                && !sheetEntryInfo1.LinkPort.Id.Equals(sheetEntryInfo2.LinkPort.Id))
                {
                    return false;
                }
            }
            else if (sheetEntryInfo2.LinkPort != null)
            {
                return false;
            }

            return CompareObjects(sheetEntryInfo1, sheetEntryInfo2, schematics1, schematics2, layer2CompareVisitor);
        }
    }
}
