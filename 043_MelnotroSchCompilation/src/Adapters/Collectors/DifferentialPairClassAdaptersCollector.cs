/*
 * Builds differential pair classes from parameters on the nets of each pair in the flattened
 * document. For each pair, both its positive and its negative net are scanned for a parameter
 * named DifferentialPairClassName. Every comma-separated name in that value finds or creates a
 * class, matched ignoring case, and the pair is added to it. Nothing is collected unless the
 * project's manual net class option is on. Either way, the result is sorted by name.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.ProjectContent.Project;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class DifferentialPairClassAdaptersCollector : ObjectClassAdaptersCollector
    {
        private readonly DocumentFlattenedAdapter documentFlattenedAdapter;
        private readonly ProjectClassGenOptions classGenOptions;

        public DifferentialPairClassAdaptersCollector(DocumentFlattenedAdapter documentFlattenedAdapter)
        {
            this.documentFlattenedAdapter = documentFlattenedAdapter;
            // The project options are read once at construction.
            this.classGenOptions = documentFlattenedAdapter.Project.ProjectData.GetOptions().ClassGenOptions;
        }

        public IReadOnlyList<DifferentialPairClassAdapter> CollectDifferentialPairClassAdapters()
        {
            var differentialPairClassAdapters = new List<DifferentialPairClassAdapter>();

            // The pass is controlled by NetClassManualEnabled, the same flag that controls manual
            // net classes. No separate option is checked for pair classes.
            if (classGenOptions.NetClassManualEnabled)
            {
                foreach (var differentialPair in documentFlattenedAdapter.DM_DifferentialPairCount()
                                                                         .GetObjects(documentFlattenedAdapter.DM_DifferentialPairs))
                {
                    // Both nets are scanned. A class name that appears on the positive and the
                    // negative net calls AddDifferentialPair twice for the same class.
                    CollectDifferentialPairClassAdaptersFromNet(differentialPair.DM_PositiveNet(), differentialPair,
                                                                differentialPairClassAdapters);
                    CollectDifferentialPairClassAdaptersFromNet(differentialPair.DM_NegativeNet(), differentialPair,
                                                                differentialPairClassAdapters);
                }
            }

            SortObjectClassAdapters(differentialPairClassAdapters);
            return differentialPairClassAdapters;
        }

        private void CollectDifferentialPairClassAdaptersFromNet(INet net, IDifferentialPair diffPair,
                                                                 List<DifferentialPairClassAdapter> diffPairClasses)
        {
            // A pair with a null net simply contributes nothing from that side.
            if (net != null)
            {
                foreach (var parameter in net.DM_ParameterCount().GetObjects(net.DM_Parameters))
                {
                    CollectDifferentialPairClassAdaptersFromParameter(parameter, diffPair, diffPairClasses);
                }
            }
        }

        private void CollectDifferentialPairClassAdaptersFromParameter(IParameter parameter, IDifferentialPair diffPair,
                                                                       List<DifferentialPairClassAdapter> diffPairClasses)
        {
            // Only this parameter name is read, ignoring case. Every other net parameter is
            // ignored here.
            if (string.Equals("DifferentialPairClassName", parameter.DM_Name(), StringComparison.OrdinalIgnoreCase))
            {
                foreach (var diffPairClassName in CreateClassNameList(parameter.DM_Value()))
                {
                    var diffPairClassAdapter = GetOrCreateDifferentialPairClassAdapter(diffPairClassName, diffPairClasses);
                    // The cast gives null when the pair is not a DifferentialPairAdapter. The name
                    // passed is still the pair's own name.
                    diffPairClassAdapter.AddDifferentialPair(diffPair as DifferentialPairAdapter, diffPair.DM_Name());
                }
            }
        }

        private DifferentialPairClassAdapter GetOrCreateDifferentialPairClassAdapter(string diffPairClassName, List<DifferentialPairClassAdapter> diffPairClasses)
        {
            // Lookup ignores case, so "HighSpeed" and "highspeed" share one class, which keeps the
            // spelling that was seen first. A class whose name is null never matches.
            var diffPairClassAdapter = diffPairClasses
                .Find(diffPairClassItem => diffPairClassItem.DM_Name()?.Equals(diffPairClassName, StringComparison.OrdinalIgnoreCase) ?? false);
            if (diffPairClassAdapter == null)
            {
                // A new class belongs to the flattened document and is added to the caller's list,
                // so later names can find it.
                diffPairClassAdapter = new DifferentialPairClassAdapter(Layer3Id.Create(), diffPairClassName, documentFlattenedAdapter);
                diffPairClasses.Add(diffPairClassAdapter);
            }

            return diffPairClassAdapter;
        }
    }
}
