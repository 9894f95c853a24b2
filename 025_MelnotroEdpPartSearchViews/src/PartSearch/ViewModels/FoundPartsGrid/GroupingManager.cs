using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSearch.Views.ViewModels.Parameters;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.PartSearch.Views.Common;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid {

    /// <summary>
    /// Provides functions for creating <see cref="ParameterGrouping"/> from existing groups
    /// and outer data
    /// </summary>
    internal static class GroupingManager {

        /// <summary>
        /// Creates <see cref="ParameterGrouping"/> from<paramref name="part"/> topmost parameters
        /// using given grouping as manual.
        /// </summary>
        /// <param name="part">The part from which data extracts parameters</param>
        /// <param name="sourceGrouping">The grouping which provides manual of parameters distribution from part parameters
        /// to grouping</param>
        /// <returns>New <see cref="ParameterGrouping"/></returns>
        public static ParameterGrouping CreateFromPart(ManufacturerPart part, ParameterGrouping sourceGrouping) {
            if (part.Parameters == null) {
                return ParameterGrouping.CreateEmpty();
            }
            return CreateGrouping(part.Parameters.Names(), sourceGrouping);
        }
        /// <summary>
        /// Creates <see cref="ParameterGrouping"/> from given part parameters,
        /// putting all of them into the group with given name.
        /// </summary>
        /// <param name="partParameters">The parameters from which grouping is create</param>
        /// <param name="groupName">the name of the group</param>
        /// <returns>New <see cref="ParameterGrouping"/></returns>
        public static ParameterGrouping CreateFromPartParameters(IList<Parameter> partParameters, string groupName = GroupNameParameters) {
            if (partParameters == null) {
                return ParameterGrouping.CreateEmpty();
            }
            // An empty source grouping claims nothing, so every name falls into the single group
            // named by the caller.
            return CreateGrouping(partParameters.Names(), ParameterGrouping.CreateEmpty(), groupName);
        }

        /// <summary>
        /// Creates <see cref="ParameterGrouping"/> from <paramref name="parts"/> parameters
        /// using given grouping as manual.
        /// </summary>
        /// <param name="parts"></param>
        /// <param name="sourceGrouping">The grouping which provides manual of parameters distribution from part parameters
        /// to grouping</param>
        /// <returns>New <see cref="ParameterGrouping"/></returns>
        public static ParameterGrouping CreateFromManyParts(IEnumerable<FoundPartViewModel> parts, ParameterGrouping sourceGrouping) {
            // Parts without parameters are skipped. Names differing only in case count once, and
            // the first spelling met is the one kept.
            var partParameterNames =
                parts
                    .Select(part => {
                        var partParameters = part.Data.Parameters;
                        if (partParameters == null) {
                            return null;
                        }
                        return partParameters.Names();
                    })
                    .Where(item => item != null)
                    .SelectMany(item => item)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            // Nothing to group, so the source grouping is not looked at at all.
            if (partParameterNames.Count == 0) {
                return ParameterGrouping.CreateEmpty();
            }
            return CreateGrouping(partParameterNames, sourceGrouping);
        }

        /// <summary>
        /// A name goes to the first source group that lists it and is then removed, so a name
        /// listed in two groups appears only under the first. Names no group claims end up together
        /// in the default group.
        /// </summary>
        private static ParameterGrouping CreateGrouping(IEnumerable<string> parameterNames, ParameterGrouping sourceGrouping, string defaultParametersGroupName = GroupNameOther) {
            // Built with the default comparer, so lookups here are case-sensitive even though
            // names from many parts are made distinct ignoring case.
            var names = new HashSet<string>(parameterNames);
            var groups = new Dictionary<string, IList<string>>();
            foreach (var sourceGroup in sourceGrouping.Groups) {
                var key = sourceGroup.Key;
                foreach (var name in sourceGroup.Value) {
                    if (!names.Contains(name)) {
                        continue;
                    }
                    if (!groups.ContainsKey(key)) {
                        groups[key] = new List<string>();
                    }
                    groups[key].Add(name);
                    names.Remove(name);
                }
            }
            // The default group is added only when something is left over, so no empty group ever
            // appears. Names left over join a source group that already uses the default name and
            // took some names.
            if (names.Count>0) {
                if (groups.ContainsKey(defaultParametersGroupName)) {
                    foreach (var name in names) {
                        groups[defaultParametersGroupName].Add(name);
                    }
                } else {
                    groups.Add(defaultParametersGroupName, names.ToList());
                }
            }
            return new ParameterGrouping {
                Groups = groups
            };
        }
        private const string GroupNameOther = "Other";
        private const string GroupNameParameters = "Parameters";
    }
}
