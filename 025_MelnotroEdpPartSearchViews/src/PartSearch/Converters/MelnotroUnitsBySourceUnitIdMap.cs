/*
 * Maps source attribute units, looked up by ID, to dimensional units of the unit library, building
 * the whole map on the first Get and keeping it in static state. The build groups all repository
 * units by parent ID. Units without a parent form the root group. A root that other units name as
 * parent is resolved as a base unit, and its children's matches settle cases its own names leave
 * open. Every other unit is resolved alone by searching its name and aliases. A unit with no
 * single match maps to an UnknownUnit carrying its name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using System.Linq;
using Melnotro.Edp.PartSearch.Views.PartSearch.Converters;
using Dimension = Melnotro.Data.Dimensional.Dimension;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters {

    /// <summary>
    /// Thread unsafe one-way converter from <see cref="AttributeUnit"/> to <see cref="IDimUnit"/>
    /// </summary>
    public static class MelnotroUnitsBySourceUnitIdMap {

        /// <summary>
        /// Cleared only after a build finishes, so a build that throws leaves it set and the next
        /// Get builds again.
        /// </summary>
        private static bool isNeedToRetrieve = true;

        /// <summary>
        /// Filled only by BuildDimensionByUnitIdMap and read by Get and IsMatchedToParentDimension;
        /// it is null until the first Get.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static IDictionary<string, IDimUnit> melnotroUnitBySoucreUnitIdMap;

        /// <summary>
        /// Finds corresponding <see cref="IDimUnit"/> to source <see cref="AttributeUnit"/>
        /// </summary>
        /// <param name="unitId">ID of source <see cref="AttributeUnit"/> wihout ';' character
        /// <para>e.g. SearchUnitsMap.Get("test")</para>
        /// </param>
        /// <returns>if search fails, returns <c>null</c></returns>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public static IDimUnit Get(string unitId) {
            // Returns null only for IDs not in the repository, since every loaded unit gets an
            // entry, even if only an UnknownUnit; a null unitId makes TryGetValue throw.
            RetrieveDataIfNeed();
            IDimUnit unit;
            melnotroUnitBySoucreUnitIdMap.TryGetValue(unitId, out unit);
            return unit;
        }

        private static void RetrieveDataIfNeed() {
            if (isNeedToRetrieve) {
                BuildDimensionByUnitIdMap();
                isNeedToRetrieve = false;
            }
        }

        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static void BuildDimensionByUnitIdMap() {
            // A fresh dictionary on each build, so entries from a failed earlier attempt are
            // dropped.
            melnotroUnitBySoucreUnitIdMap = new Dictionary<string, IDimUnit>();
            var sourceUnitsGroupedByBaseUnitId = GetSourceUnitsGroupedByBaseUnitId();
            foreach (var sourceUnitGroup in sourceUnitsGroupedByBaseUnitId) {
                var key = sourceUnitGroup.Key;
                // Units without a parent; each is checked against the grouping to see whether
                // other units name it as their parent.
                if (key == string.Empty) {
                    // some units are root
                    foreach (var unit in sourceUnitGroup.Value) {
                        // go through all of them
                        System.Linq.IGrouping<string, Melnotro.Edp.PartSearch.Engine.Interfaces.AttributeUnit> groupedUnits;
                        // A root whose ID is a key of the grouping has children, and those
                        // children help resolve it when its own search finds nothing or is
                        // ambiguous.
                        if (sourceUnitsGroupedByBaseUnitId.TryGetValue(unit.Id, out groupedUnits)) {
                            // unit is a base unit
                            AddMappingForBaseUnit(unit, groupedUnits);
                        } else {
                            // unit is a derived unit
                            AddMapping(unit);
                        }
                    }
                    continue;
                }
                // Children are resolved alone; each unit sits in one group, so each ID is added
                // once, and Dictionary.Add throws if the repository holds two units with one ID.
                foreach (var unit in sourceUnitGroup.Value) {
                    AddMapping(unit);
                }
            }
        }

        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static Dictionary<string, System.Linq.IGrouping<string, AttributeUnit>> GetSourceUnitsGroupedByBaseUnitId() {
            // A null ParentId becomes the empty key, and the groups are sorted by key so the root
            // group comes first in the sequence given to ToDictionary.
            return SourceUnitsRepository
                .GetAll()
                .Values
                .GroupBy(x => x.ParentId ?? string.Empty)
                .OrderBy(x => x.Key)
                .ToDictionary(x => x.Key, x => x);
        }

        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static void AddMapping(AttributeUnit unit) {
            IDimUnit dimUnit;
            IDimUnit[] matchedUnits;
            // Falls back to an UnknownUnit, so unmatched units still get a non-null entry.
            if (!TryGetMelnotroUnit(unit, out dimUnit, out matchedUnits)) { 
                // there are no corespondence
                dimUnit = new UnknownUnit(unit.Name);
            }
            melnotroUnitBySoucreUnitIdMap.Add(unit.Id, dimUnit);
        }
        
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static void AddMappingForBaseUnit(AttributeUnit baseUnit, IGrouping<string,AttributeUnit> derivedUnits) {
            IDimUnit dimUnit;
            IDimUnit[] matchedUnits;
            // The result is not checked here: a failed search leaves dimUnit null, and
            // matchedUnits holds the candidates from the last name tried, which may be several
            // even when a unit was picked by designator.
            TryGetMelnotroUnit(baseUnit, out dimUnit, out matchedUnits);
            
            // Children are consulted when the base unit found nothing or more than one candidate;
            // in the latter case a unit already picked by designator can still be replaced below.
            if (dimUnit == null || (matchedUnits != null && matchedUnits.Length > 1)) {
                // check derived units
                var matchedByDerived = new List<IDimUnit>();
                foreach (var derivedUnit in derivedUnits) {
                    IDimUnit derivedDimUnit;
                    IDimUnit[] derivedMatchedUnits;
                    if (!TryGetMelnotroUnit(derivedUnit, out derivedDimUnit, out derivedMatchedUnits)) {
                        continue;
                    }

                    // For each child resolved on its own, the base unit's aliases are matched
                    // case-insensitively against the designators of all units in that child's
                    // dimension.
                    var dims = DimUnitRepository.GetUnitsForDimension(derivedDimUnit.Dimension);
                    var aliases = GetSplittedAliases(baseUnit);
                    // get all units by alieses of base unit
                    var byAliases = dims.Where(x => aliases.Any(y => y.Equals(x.Designator, System.StringComparison.InvariantCultureIgnoreCase))).ToList();

                    // Zero or several designator hits give no vote from this child.
                    if (byAliases.Count != 1) {
                        // not one so not precise
                        continue;
                    }

                    // if one - its type be the same or derived type as shown in base unit 
                    var matchedUnit = byAliases.Single();
                    matchedByDerived.Add(matchedUnit);
                }

                // With no own candidates, the votes count only if they all share one dimension;
                // e.g. children mm and cm both voting for the same length unit form one group,
                // whose first unit is taken.
                if (matchedUnits == null || matchedUnits.Length == 0) {
                    var matchedByDerivedGroupedByDims =
                        matchedByDerived
                        .GroupBy(x => x.Dimension)
                        .ToList();
                    if (matchedByDerivedGroupedByDims.Count == 1) {
                        dimUnit = matchedByDerivedGroupedByDims.Single().FirstOrDefault();
                    }
                }
                else {
                    // With several own candidates, the votes pick one only if exactly one
                    // candidate is among them; Intersect also collapses repeated votes.
                    var intersect = matchedUnits.Intersect(matchedByDerived).ToList();
                    if (intersect.Count == 1) {
                        dimUnit = intersect.Single();
                    }
                }
            }
            if (dimUnit == null) {
                // there are no corespondence
                dimUnit = new UnknownUnit(baseUnit.Name);
            }
            melnotroUnitBySoucreUnitIdMap.Add(baseUnit.Id, dimUnit);
        }

        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static bool TryGetMelnotroUnit(AttributeUnit unit, out IDimUnit melnotroUnit, out IDimUnit[] matchedUnits) {
            return TryGetMelnotroUnit(unit,true, out melnotroUnit, out matchedUnits);
        }

        /// <summary>
        /// Tries the unit name, then each alias, and returns at the first name that yields one
        /// unit, either outright or by exact designator; the other overload passes likeRkm as true.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private static bool TryGetMelnotroUnit(AttributeUnit unit, bool likeRkm, out IDimUnit melnotroUnit,
            out IDimUnit[] matchedUnits) {

            melnotroUnit = null;
            matchedUnits = null;
            var searchNames = new string[]{unit.Name}.Union(GetSplittedAliases(unit));

            foreach (var unitName in searchNames) {
                IReadOnlyList<IMatchedPattern> matchedPatterns;
                // The name is searched with "1" in front of it; the last argument is the negation
                // of likeRkm.
                DimValue.SearchMatchedUnits("1" + unitName, null, null, null, null, null,true,out matchedPatterns, !likeRkm);
                matchedUnits = matchedPatterns.SelectMany(x => x.Units).ToArray();
                // Several hits are narrowed only when the unit has aliases: kept are units whose
                // Name is an alias, or whose dimension equals that of the already mapped parent.
                if (matchedUnits.Length > 1 && !string.IsNullOrEmpty(unit.Aliases)) {
                    var unitAliases = GetSplittedAliases(unit);
                    matchedUnits =
                    matchedUnits
                    .Where(
                            x => unitAliases.Contains(x.Name)
                        ||  IsMatchedToParentDimension(unit, x))
                    .ToArray();
                }
                if (matchedUnits.Length == 1) {
                    melnotroUnit = matchedUnits.Single();
                    return true;
                }
                // Still ambiguous: one unit whose designator equals the searched name exactly,
                // case-sensitive, is taken; e.g. three hits with one such designator resolve to
                // it.
                if (matchedUnits.Length > 1) {
                    var designatorMatches =
                        matchedUnits
                        .Where(x => x.Designator.Equals(unitName, System.StringComparison.InvariantCulture))
                        .ToList();
                    if (designatorMatches.Count == 1) {
                        melnotroUnit = designatorMatches.Single();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Helps only when the parent's entry was added before this search; otherwise the lookup
        /// fails and this returns false.
        /// </summary>
        private static bool IsMatchedToParentDimension(AttributeUnit unit, IDimUnit x) {
            IDimUnit parentMelnotroUnit;
            return unit.ParentId != null
                   && melnotroUnitBySoucreUnitIdMap.TryGetValue(unit.ParentId, out parentMelnotroUnit)
                   && parentMelnotroUnit.Dimension == x.Dimension;
        }

        /// <summary>
        /// Without aliases the name alone serves as the alias list; otherwise Aliases is split on
        /// the listed separator characters, with empty parts dropped.
        /// </summary>
        private static string[] GetSplittedAliases(AttributeUnit unit) {
            return string.IsNullOrEmpty(unit.Aliases)
                ? new string[] {unit.Name}
                : unit.Aliases.Split(new[] {':',':' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
