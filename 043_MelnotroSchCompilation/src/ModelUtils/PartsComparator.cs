/*
 * Matches the part occurrences of a second design snapshot against those of a first one that share
 * a Layer2Id, and records Layer3Id occurrence ids as removed, updated or added in a
 * ComparisonResult. A pair needs the same hierarchy path and a matching part kind, and alternate
 * parts also need the same project variant id. The set-2 occurrence of a pair takes over the set-1
 * id, and that id marks it as no longer free to match. Contents are then compared through the
 * Layer2 CompareVisitor and by designator, footprint, parameters and variations. Set-2 occurrences
 * still without an id afterwards get fresh ids and count as added, so set 2 is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class PartsComparator
    {
        /// <summary>
        /// Only set-2 occurrences whose Id is still Layer3Id.Empty are candidates, so a set-2
        /// occurrence that already carries an id is never paired and never reported as added. The
        /// result is true only when the added, updated and removed part lists of comparisonResult
        /// are all empty after this pass, so entries already in those lists also make it false.
        /// </summary>
        public static bool Compare(IReadOnlyDictionary<Layer2Id, List<IPartInfo>> partIdToOccurrences1, IReadOnlyDictionary<Layer2Id, List<IPartInfo>> partIdToOccurrences2, ISchematicsCollection schematics1, ISchematicsCollection schematics2,
            ComparisonResult comparisonResult, CompareVisitor layer2CompareVisitor)
        {
            foreach (KeyValuePair<Layer2Id, List<IPartInfo>> partIdToOccurrencesPair1 in partIdToOccurrences1)
            {
                if (partIdToOccurrences2.TryGetValue(partIdToOccurrencesPair1.Key, out List<IPartInfo> occurrences2))
                {
                    foreach (IPartInfo occurrence1 in partIdToOccurrencesPair1.Value)
                    {
                        bool hasMatchingOccurrence = false; 
                        // Where is evaluated lazily as each element is reached, so occurrences
                        // that received an id earlier in this pass are skipped.
                        foreach (IPartInfo occurrence2 in occurrences2.Where(part => part.Id.Equals(Layer3Id.Empty)))
                        {
                            if (occurrence1.HierarchyPath.Equals(occurrence2.HierarchyPath))
                            {
                                // An equal path is needed but is not enough: if no case fits the
                                // pair of kinds, nothing is set and the next candidate is tried.
                                switch (occurrence1)
                                {
                                    // Alternate parts pair only with alternate parts of the same
                                    // project variant, compared ignoring case, so variant ids "V1"
                                    // and "v1" match.
                                    case AlternatePartInfo alternatePartInfo1 when occurrence2 is AlternatePartInfo alternatePartInfo2 && alternatePartInfo1.ProjectVariantUniqueId.Equals(alternatePartInfo2.ProjectVariantUniqueId, StringComparison.OrdinalIgnoreCase):
                                    {
                                        hasMatchingOccurrence = true;
                                        // The id is copied before the content check, so a pair
                                        // whose contents differ keeps one Layer3Id and is reported
                                        // as updated rather than as removed plus added.
                                        alternatePartInfo2.Id = occurrence1.Id;
                                        if (!Compare(alternatePartInfo1, alternatePartInfo2, schematics1, schematics2, layer2CompareVisitor))
                                            comparisonResult.UpdatedPartsOccurrencesIds.Add(alternatePartInfo1.Id);

                                        break;
                                    }
                                    // AlternatePartInfo is also a PartInfo, so the exclusions are
                                    // needed; without them an alternate pair with different
                                    // variant ids would drop into this case and match.
                                    case PartInfo partInfo1 when !(occurrence1 is AlternatePartInfo) && occurrence2 is PartInfo partInfo2 && !(occurrence2 is AlternatePartInfo):
                                    {
                                        hasMatchingOccurrence = true;
                                        partInfo2.Id = partInfo1.Id;
                                        if (!Compare(partInfo1, partInfo2, schematics1, schematics2, layer2CompareVisitor))
                                            comparisonResult.UpdatedPartsOccurrencesIds.Add(partInfo1.Id);

                                        break;
                                    }
                                    // Multi parts are classified by their first sub-part only:
                                    // both first sub-parts are alternates with equal variant ids,
                                    // or neither is an alternate. First() throws
                                    // InvalidOperationException when a multi part has no
                                    // sub-parts.
                                    case MultiPartInfo multiPartInfo1 when occurrence2 is MultiPartInfo multiPartInfo2:
                                    {
                                        PartInfo firstSubPartInfo1 = multiPartInfo1.GetSubParts().First();
                                        if (firstSubPartInfo1 is AlternatePartInfo alternatePartInfo1)
                                        {
                                            if (multiPartInfo2.GetSubParts().First() is AlternatePartInfo alternatePartInfo2 && alternatePartInfo1.ProjectVariantUniqueId.Equals(alternatePartInfo2.ProjectVariantUniqueId, StringComparison.OrdinalIgnoreCase))
                                            {
                                                hasMatchingOccurrence = true;
                                                multiPartInfo2.Id = multiPartInfo1.Id;
                                            }
                                        }
                                        else if (!(multiPartInfo2.GetSubParts().First() is AlternatePartInfo))
                                        {
                                            hasMatchingOccurrence = true;
                                            multiPartInfo2.Id = multiPartInfo1.Id;
                                        }

                                        // The deep compare runs only when the multi parts paired;
                                        // it also copies sub-part ids and creates ids for set-2
                                        // sub-parts that stayed unmatched.
                                        if (hasMatchingOccurrence && !Compare(multiPartInfo1, multiPartInfo2, schematics1, schematics2, layer2CompareVisitor))
                                            comparisonResult.UpdatedPartsOccurrencesIds.Add(multiPartInfo1.Id);
                                        break;
                                    }
                                }
                            }

                            // Stop at the first candidate that paired, otherwise a later candidate
                            // with the same path could take the same id as well.
                            if (hasMatchingOccurrence)
                                break;
                        }

                        // No free candidate had the same path and kind, so the set-1 occurrence
                        // counts as removed.
                        if (!hasMatchingOccurrence)
                            comparisonResult.RemovedPartsOccurrencesIds.Add(occurrence1.Id);
                    }
                }
                else
                {
                    // This Layer2Id is absent from set 2, so each of its set-1 occurrences is
                    // reported as removed.
                    comparisonResult.RemovedPartsOccurrencesIds.AddRange(partIdToOccurrencesPair1.Value.Select(occurrence => occurrence.Id));
                }
            }

            // Whatever in set 2 still has an empty id paired with nothing from set 1 and is
            // treated as new.
            AssignIdsWhereTheyAreMissing(partIdToOccurrences2, comparisonResult.AddedPartsOccurrencesIds);
            return comparisonResult.AddedPartsOccurrencesIds.Count == 0 && comparisonResult.UpdatedPartsOccurrencesIds.Count == 0 && comparisonResult.RemovedPartsOccurrencesIds.Count == 0;
        }
        
        /// <summary>
        /// The visitor is given part 1 and both schematics, then part 2 accepts it, and its
        /// EqualsObjects verdict is checked before the field checks. ToList gives the list
        /// comparers their own copies, because they remove the entries they pair.
        /// </summary>
        private static bool Compare(PartInfo partInfo1, PartInfo partInfo2, ISchematicsCollection schematics1, ISchematicsCollection schematics2, CompareVisitor layer2CompareVisitor)
        {
            layer2CompareVisitor.SetObject(partInfo1.Part);
            layer2CompareVisitor.SetSchematics(partInfo1.Part.GetSchematic(schematics1),
                partInfo2.Part.GetSchematic(schematics2));
            partInfo2.Part.Accept(layer2CompareVisitor);
            if (!layer2CompareVisitor.EqualsObjects)
                return false;
            
            return partInfo1.FullDesignatorInfo.IsEquivalentTo(partInfo2.FullDesignatorInfo)
             && partInfo1.Footprint.Equals(partInfo2.Footprint, StringComparison.OrdinalIgnoreCase)
             && partInfo1.HierarchyPath.Equals(partInfo2.HierarchyPath)
             && Compare(partInfo1.GetParameters().Values.ToList(), partInfo2.GetParameters().Values.ToList())
             && Compare(partInfo1.GetVariations().ToList(), partInfo2.GetVariations().ToList());
        }

        /// <summary>
        /// Adds the variant id and variant description, both ignoring case, to the plain part
        /// checks. The variant id is already equal when this is called from the top-level match,
        /// but not necessarily when it is called for sub-parts.
        /// </summary>
        private static bool Compare(AlternatePartInfo alternatePartInfo1, AlternatePartInfo alternatePartInfo2, ISchematicsCollection schematics1, ISchematicsCollection schematics2, CompareVisitor layer2CompareVisitor)
        {
            return Compare((PartInfo)alternatePartInfo1, (PartInfo)alternatePartInfo2, schematics1, schematics2, layer2CompareVisitor) 
                && alternatePartInfo1.ProjectVariantUniqueId.Equals(alternatePartInfo2.ProjectVariantUniqueId, StringComparison.OrdinalIgnoreCase) 
                && alternatePartInfo1.ProjectVariantDescription.Equals(alternatePartInfo2.ProjectVariantDescription, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The multi part itself is checked only for designator, footprint and parameters; the
        /// visitor and the path check run per sub-part. A mismatch only clears totalMatch and never
        /// returns early, so every set-2 sub-part that can be paired still receives its id.
        /// </summary>
        private static bool Compare(MultiPartInfo multiPartInfo1, MultiPartInfo multiPartInfo2, ISchematicsCollection schematics1, ISchematicsCollection schematics2, CompareVisitor layer2CompareVisitor)
        {
            bool totalMatch = true;
            List<PartInfo> subParts1 = multiPartInfo1.GetSubParts().ToList();
            List<PartInfo> subParts2 = multiPartInfo2.GetSubParts().ToList();
            if (!multiPartInfo1.FullDesignatorInfo.IsEquivalentTo(multiPartInfo2.FullDesignatorInfo)
             || !multiPartInfo1.Footprint.Equals(multiPartInfo2.Footprint, StringComparison.OrdinalIgnoreCase)
             || !Compare(multiPartInfo1.GetParameters().Values.ToList(), multiPartInfo2.GetParameters().Values.ToList()))
                totalMatch = false;

            if (subParts1.Count != subParts2.Count)
                totalMatch = false;

            foreach (PartInfo subPart in subParts1)
            {
                int multiPartInfo1SubPartId = subPart.Part.CurrentPartId;
                // Sub-parts pair by CurrentPartId, so sub-part 2 of one side meets sub-part 2 of
                // the other, and they must also refer to the same Layer2 part Id; Find takes the
                // first hit.
                PartInfo? subPartInfo2 = subParts2.Find(subPart => subPart.Part.CurrentPartId == multiPartInfo1SubPartId);
                if (subPartInfo2 == null || !subPart.Part.Id.Equals(subPartInfo2.Part.Id))
                {
                    // A set-1 sub-part with no partner only marks the whole multi part as changed;
                    // no sub-part id is reported on its own.
                    totalMatch = false;
                    continue;
                }

                subPartInfo2.Id = subPart.Id;
                // Two alternates get the variant-aware compare; any other mix, including one
                // alternate and one plain sub-part, is compared as plain parts.
                if (subPart is AlternatePartInfo alternatePartInfo1 && subPartInfo2 is AlternatePartInfo alternatePartInfo2)
                {
                    if (!Compare(alternatePartInfo1, alternatePartInfo2, schematics1, schematics2, layer2CompareVisitor))
                        totalMatch = false;
                    continue;
                }

                if (!Compare(subPart, subPartInfo2, schematics1, schematics2, layer2CompareVisitor))
                    totalMatch = false;
            }

            // Set-2 sub-parts that no set-1 sub-part claimed get fresh ids here, because
            // AssignIdsWhereTheyAreMissing skips the sub-parts of a multi part whose own id is
            // already set.
            foreach (PartInfo unmatchedSubPart in subParts2.Where(part => part.Id.Equals(Layer3Id.Empty)))
                unmatchedSubPart.Id = Layer3Id.Create();

            return totalMatch;
        }

        /// <summary>
        /// Pairs parameters one to one on all eight fields, with strings compared ignoring case,
        /// and removes each pair from both lists. Walking backwards keeps the remaining i1 indices
        /// valid after RemoveAt. Example: [A, A] against [A, B]: the last A pairs with the A of
        /// list 2, leaving [A] and [B], the next A finds nothing, and the result is false. Equal
        /// counts plus a partner for every entry means both lists are used up on success.
        /// </summary>
        private static bool Compare(List<ParameterInfo> parameters1, List<ParameterInfo> parameters2)
        {
            if (parameters1.Count != parameters2.Count)
                return false;

            for (int i1 = parameters1.Count - 1; i1 >= 0; i1--)
            {
                bool hasMatchingParameter = false;
                for (int i2 = parameters2.Count - 1; i2 >= 0; i2--)
                {
                    ParameterInfo parameter1 = parameters1[i1];
                    ParameterInfo parameter2 = parameters2[i2];
                    if (parameter1.Name.Equals(parameter2.Name, StringComparison.OrdinalIgnoreCase) 
                        && parameter1.ConfigurationName.Equals(parameter2.ConfigurationName, StringComparison.OrdinalIgnoreCase) 
                        && parameter1.Value.Equals(parameter2.Value, StringComparison.OrdinalIgnoreCase)
                        && parameter1.RawValue.Equals(parameter2.RawValue, StringComparison.OrdinalIgnoreCase)
                        && parameter1.UniqueId.Equals(parameter2.UniqueId, StringComparison.OrdinalIgnoreCase) 
                        && parameter1.Description.Equals(parameter2.Description, StringComparison.OrdinalIgnoreCase) 
                        && parameter1.IsVisible == parameter2.IsVisible 
                        && parameter1.IsVirtual == parameter2.IsVirtual)
                    {
                        hasMatchingParameter = true;
                        parameters1.RemoveAt(i1);
                        parameters2.RemoveAt(i2);
                        break;
                    }
                }

                if (!hasMatchingParameter)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same one-to-one backward pairing as the parameter version, with
        /// Compare(Variation) deciding equality; matched entries are removed from both lists.
        /// </summary>
        private static bool Compare(List<Variation> variations1, List<Variation> variations2)
        {
            if (variations1.Count != variations2.Count)
                return false;

            for (int i1 = variations1.Count - 1; i1 >= 0; i1--)
            {
                bool hasMatchingVariation = false;
                for (int i2 = variations2.Count - 1; i2 >= 0; i2--)
                {
                    Variation variation1 = variations1[i1];
                    Variation variation2 = variations2[i2];
                    if (Compare(variation1, variation2))
                    {
                        hasMatchingVariation = true;
                        variations1.RemoveAt(i1);
                        variations2.RemoveAt(i2);
                        break;
                    }
                }

                if (!hasMatchingVariation)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Two variations are equal only if their scalar fields agree, their alternate library
        /// links are both absent or agree field by field, and their parameter dictionaries hold the
        /// same keys with values equal ignoring case.
        /// </summary>
        private static bool Compare(Variation variation1, Variation variation2)
        {
            if (!variation1.Designator.Equals(variation2.Designator, StringComparison.OrdinalIgnoreCase) 
                || !variation1.UniqueId.Equals(variation2.UniqueId, StringComparison.OrdinalIgnoreCase) 
                || variation1.Kind != variation2.Kind 
                || !variation1.AlternatePart.Equals(variation2.AlternatePart, StringComparison.OrdinalIgnoreCase))
                return false;

            if (variation1.AlternateLibraryLink != null && variation2.AlternateLibraryLink != null)
            {
                Project.AlternateLibraryLink link1 = variation1.AlternateLibraryLink;
                Project.AlternateLibraryLink link2 = variation2.AlternateLibraryLink;
                if (link1.LibIdentifierKind != link2.LibIdentifierKind
                    || !link1.LibraryIdentifier.Equals(link2.LibraryIdentifier, StringComparison.OrdinalIgnoreCase)
                    || !link1.SymbolReference.Equals(link2.SymbolReference, StringComparison.OrdinalIgnoreCase)
                    || !link1.DesignItemId.Equals(link2.DesignItemId, StringComparison.OrdinalIgnoreCase)
                    || link1.UseLibraryName != link2.UseLibraryName
                    || !link1.SourceLibraryName.Equals(link2.SourceLibraryName, StringComparison.OrdinalIgnoreCase)
                    || link1.UseDbTableName != link2.UseDbTableName
                    || !link1.DatabaseTableName.Equals(link2.DatabaseTableName, StringComparison.OrdinalIgnoreCase)
                    || !link1.VaultGuid.Equals(link2.VaultGuid, StringComparison.OrdinalIgnoreCase)
                    || !link1.ItemGuid.Equals(link2.ItemGuid, StringComparison.OrdinalIgnoreCase)
                    || !link1.RevisionGuid.Equals(link2.RevisionGuid, StringComparison.OrdinalIgnoreCase)
                    || !link1.Footprint.Equals(link2.Footprint, StringComparison.OrdinalIgnoreCase)
                    || link1.IsSameFootprint != link2.IsSameFootprint)
                    return false;
            }
            else if ((variation1.AlternateLibraryLink == null) != (variation2.AlternateLibraryLink == null))
            {
                // Exactly one side has an alternate library link.
                return false;
            }

            IReadOnlyDictionary<string, string> parameters1 = variation1.GetParameters();
            IReadOnlyDictionary<string, string> parameters2 = variation2.GetParameters();
            // Equal counts plus every key of parameters1 being found in parameters2 means the key
            // sets match; the lookup uses the key comparer of parameters2.
            if (parameters1.Count != parameters2.Count)
                return false;
            
            foreach (KeyValuePair<string, string> parameterToValuePair1 in parameters1)
            {
                if (!parameters2.TryGetValue(parameterToValuePair1.Key, out string? parameter2Value) || !parameterToValuePair1.Value.Equals(parameter2Value, StringComparison.OrdinalIgnoreCase))
                    return false;
            }

            return true;
        }
        
        /// <summary>
        /// Only occurrences whose own id is empty are added to the list; the sub-parts of such a
        /// multi part get fresh ids too but are not listed separately.
        /// </summary>
        private static void AssignIdsWhereTheyAreMissing(IReadOnlyDictionary<Layer2Id, List<IPartInfo>> partIdToOccurrences, List<Layer3Id> addedPartsOccurrencesIds)
        { 
            foreach (List<IPartInfo> occurrences in partIdToOccurrences.Values)
            {
                foreach (IPartInfo occurrence in occurrences)
                {
                    if (occurrence.Id.Equals(Layer3Id.Empty))
                    {
                        occurrence.Id = Layer3Id.Create();
                        addedPartsOccurrencesIds.Add(occurrence.Id);
                        if (occurrence is MultiPartInfo multiPartInfo2)
                        {
                            foreach (PartInfo subPart in multiPartInfo2.GetSubParts())
                            {
                                if (subPart.Id.Equals(Layer3Id.Empty))
                                    subPart.Id = Layer3Id.Create();
                            }
                        }
                    }
                }
            }
        }
    }
}
