/*
 * Repairs annotations and project variants after unique ids were remapped for this project
 * version, then reports the owner's current variants and annotations in the result.
 */
using Melnotro.Sch.Compilation.Compiler.PluginsUtils;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Project;
using System.Collections.Generic;

namespace Melnotro.Sch.Compilation.Compiler.Plugins
{
    public class UniqueIdsRepairerPlugin : ICompilerPlugin
    {
        public void Execute(PluginsInput input, PluginsResult result)
        {
            var project = input.Project;

            IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap = project.Owner.TakeUniqueIdMappingsMap(project.Version);

            // An empty map means nothing was remapped. Both strategies return null when they
            // change nothing, so only changed data replaces the owner's copy.
            if (uniqueIdMappingsMap.Count > 0)
            {
                ProjectStructure structure = input.ProjectStructure;

                var annotations = AnnotationsConsistencyStrategy.FixAnnotations(project, structure, input.Annotations, uniqueIdMappingsMap);
                if (annotations != null)
                {
                    project.Owner.Annotations = annotations;
                }

                var projectVariants = VariationsConsistencyStrategy.FixVariations(project, structure, input.ProjectVariants, uniqueIdMappingsMap);
                if (projectVariants != null)
                {
                    project.Owner.SetProjectVariants(projectVariants, requestCompilation: false);
                }

                UniqueIdUtils.RegisterNotificationsRelatedToUniqueIdsFixes(project, uniqueIdMappingsMap);
            }

            // Filled on every call, whether or not any repair happened, so later steps see the
            // owner's latest values.
            result.ProjectVariants = project.Owner.Variants;
            result.Annotations = project.Owner.Annotations;
        }
    }
}
