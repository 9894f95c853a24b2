/*
 * Holds a process-wide cache of attribute units keyed by Id. Any public method loads it from the
 * service factory on first use and reuses it afterwards. TryGetBaseUnit follows ParentId links up
 * to a unit with no parent.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public static class SourceUnitsRepository
    {

        private static IReadOnlyDictionary<string, AttributeUnit> units;
        private static bool isNeedToRetrieve = true;


        public static IReadOnlyDictionary<string, AttributeUnit> GetAll()
        {
            RetrieveDataIfNeed();
            return units;
        }

        public static bool TryGetUnit(string unitId, out AttributeUnit unit)
        {
            RetrieveDataIfNeed();
            return units.TryGetValue(unitId, out unit);
        }

        public static bool TryGetBaseUnit(string unitId, out AttributeUnit unit)
        {
            RetrieveDataIfNeed();
            // For example, a unit whose parent has an empty ParentId returns that parent with
            // true. A missing id at any step returns false. The links must not form a cycle, since
            // the loop has no step limit.
            while (units.TryGetValue(unitId, out unit))
            {
                if (string.IsNullOrEmpty(unit.ParentId))
                {
                    return true;
                }
                unitId = unit.ParentId;
            }
            return false;
        }

        
        private static void RetrieveDataIfNeed()
        {
            if (isNeedToRetrieve)
            {
                // ToDictionary throws on a repeated Id. The flag is cleared only after a
                // successful load, so a failed load is tried again on the next call.
                units = ServiceFactory.Instance.GetPartSearchUnitsSource().GetUnits().ToDictionary(x => x.Id, x => x);
                isNeedToRetrieve = false;
            }
        }

    }
}
