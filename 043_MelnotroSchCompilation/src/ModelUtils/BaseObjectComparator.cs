/*
 * Gives a fresh Layer3Id to every occurrence in the grouped map whose Id equals Layer3Id.Empty and
 * leaves occurrences that already have an id untouched. Each new id is appended to the caller's
 * list, so it can be reported as an added occurrence.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class BaseObjectComparator
    {
        public static void AssignIdsWhereTheyAreMissing<T>(
            IReadOnlyDictionary<Layer2Id, List<T>> baseObjectIdToOccurrences,
            List<Layer3Id> addedBaseObjectsOccurrencesIds)
                where T : BaseObjectInfo
        {
            foreach (List<T> baseObjectOccurrences in baseObjectIdToOccurrences.Values)
            {
                foreach (T baseObjectOccurrence in baseObjectOccurrences)
                {
                    if (baseObjectOccurrence.Id.Equals(Layer3Id.Empty))
                    {
                        baseObjectOccurrence.Id = Layer3Id.Create();
                        addedBaseObjectsOccurrencesIds.Add(baseObjectOccurrence.Id);
                    }
                }
            }
        }
    }
}
