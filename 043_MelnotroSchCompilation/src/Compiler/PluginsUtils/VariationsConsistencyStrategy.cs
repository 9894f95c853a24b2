/*
 * Rewrites the variations of each project variant after unique ids were remapped, building new
 * variants only where some variation's unique id path had to change. FixVariations makes one
 * strategy instance per call and walks every variant and each of its variations. For each
 * variation it stores the designator in a field, then asks the base check whether the path must be
 * replaced and which paths replace it. The overrides below read that field, so they only give
 * meaningful answers while a variation is being processed. When an original project exists, a fix
 * action forwards each replacement to it together with the variant's unique id.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    public class VariationsConsistencyStrategy : ProjectExtensionsConsistencyStrategy
    {
        /// <summary>
        /// Set before each variation's replacement check and left holding the last designator
        /// afterwards; the path extension and designator matching overrides read it.
        /// </summary>
        private string currentPartPhysicalDesignator;

        private VariationsConsistencyStrategy(ProjectData project, ProjectStructure structure, IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
            : base(project, structure, uniqueIdMappingsMap)
        {
        }

        public static IReadOnlyList<ProjectVariant> FixVariations(ProjectData project, ProjectStructure structure,
            IReadOnlyList<ProjectVariant> projectVariants, IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
        {
            return new VariationsConsistencyStrategy(project, structure, uniqueIdMappingsMap).FixVariations(projectVariants);
        }

        private IReadOnlyList<ProjectVariant> FixVariations(IReadOnlyList<ProjectVariant> projectVariants)
        {
            // Null means no change, which UniqueIdsRepairerPlugin takes as keeping the current
            // variants; an empty list gets the same answer.
            if (projectVariants.Count == 0)
            {
                return null;
            }

            List<ProjectVariant> fixedProjectVariants = new List<ProjectVariant>();

            bool hasProjectVariantChanged = false;
            foreach (ProjectVariant projectVariant in projectVariants)
            {
                Action<string, string, string, bool> fixAction = GetFixActionForProjectVariantVariations(projectVariant);

                ProjectVariant fixedProjectVariant = GetProjectVariantWithFixedVariations(projectVariant, fixAction, out bool projectVariantChanged);
                fixedProjectVariants.Add(fixedProjectVariant);

                hasProjectVariantChanged |= projectVariantChanged;
            }

            // One changed variant is enough to return the whole list, in which the unchanged
            // variants are their original instances.
            return hasProjectVariantChanged ? fixedProjectVariants : null;
        }

        private Action<string, string, string, bool> GetFixActionForProjectVariantVariations(ProjectVariant projectVariant)
        {
            IProject originalProject = this.Project.Owner.OriginalProject;
            // Without an original project there is nothing to forward fixes to, so a null action
            // is passed on to the replacement check.
            if (originalProject == null)
            {
                return null;
            }

            return (oldUniqueId, newUniqueId, physicalDesignator, removeOriginal) =>
            {
                originalProject.DM_FixVariationAfterUniqueIdChange(oldUniqueId, newUniqueId, physicalDesignator,
                    projectVariant.UniqueId, removeOriginal);
            };
        }

        private ProjectVariant GetProjectVariantWithFixedVariations(ProjectVariant projectVariant, Action<string, string, string, bool> fixAction, out bool hasProjectVariantChanged)
        {
            // A copy of the variant with no variations, refilled below; it is also passed to
            // replication so that rebuilt part definitions refer to the fixed variant.
            ProjectVariant fixedProjectVariant = new ProjectVariant(projectVariant, Enumerable.Empty<Variation>());

            bool hasProjectVariantChangedInternal = false;
            foreach (Variation variation in projectVariant.GetVariations())
            {
                this.currentPartPhysicalDesignator = variation.Designator;

                bool hasVariationChanged;
                foreach (Variation fixedVariation in GetFixedVariations(variation, fixedProjectVariant, fixAction, out hasVariationChanged))
                {
                    fixedProjectVariant.AddVariation(fixedVariation);
                }

                hasProjectVariantChangedInternal |= hasVariationChanged;
            }

            if (hasProjectVariantChangedInternal)
            {
                hasProjectVariantChanged = true;
                return fixedProjectVariant;
            }
            else
            {
                hasProjectVariantChanged = false;
                // When no variation changed, the copy is dropped and the original instance is
                // returned.
                return projectVariant;
            }
        }

        private IEnumerable<Variation> GetFixedVariations(Variation variation, ProjectVariant fixedProjectVariant,
            Action<string, string, string, bool> fixAction, out bool hasVariationChanged)
        {
            string uniqueIdPath = variation.UniqueId;

            // One variation may expand into several, one for each replacement path the check
            // returns.
            bool hasVariationBeenFixed = DoesUniqueIdPathHaveToBeReplaced(uniqueIdPath, true, fixAction, out IEnumerable<string> replacementUniqueIdPaths);
            if (hasVariationBeenFixed)
            {
                List<Variation> variations = new List<Variation>();
                foreach (string replacementUniqueIdPath in replacementUniqueIdPaths)
                {
                    // For example, original path a with replacements A and B keeps the original
                    // variation unchanged, adds a copy with path B, and still counts as changed.
                    if (replacementUniqueIdPath.Equals(uniqueIdPath, StringComparison.OrdinalIgnoreCase))
                    {
                        variations.Add(variation);
                        continue;
                    }

                    Variation fixedVariation = new Variation(variation, replacementUniqueIdPath);

                    // Only copies whose source had a part definition get one, replicated for the
                    // fixed variation.
                    if (variation.PartDefinition != null)
                    {
                        fixedVariation.PartDefinition = PartDefinitionUtils.ReplicateUsingVariation(variation.PartDefinition, fixedVariation, fixedProjectVariant);
                    }

                    variations.Add(fixedVariation);
                }

                hasVariationChanged = true;
                return variations;
            }
            else
            {
                hasVariationChanged = false;
                // Unchanged variations pass through as a one-item sequence.
                return variation.ToSingleItemSequence();
            }
        }

        protected override string GetUniqueIdPathExtension()
        {
            // At this point, currentPartPhysicalDesignator contains the physical designator of a Part being Variation'ed
            return this.currentPartPhysicalDesignator;
        }

        /// <summary>
        /// Returns false for every id, so part unique ids are never used directly in this strategy.
        /// </summary>
        protected override bool CanPartUniqueIdBeUsedDirectly(string partUniqueId)
        {
            return false;
        }

        /// <summary>
        /// An empty designator matches every part. Otherwise the part's physical designator,
        /// resolved through its hierarchy path, must equal the current one ignoring case, so U1
        /// matches u1.
        /// </summary>
        protected override bool MatchesCurrentPartDesignator(Part part, HierarchyPath hierarchyPath, ProjectHierarchies hierarchies, ProjectData projectData)
        {
            // At this point, currentPartPhysicalDesignator contains the physical designator of a Part being Variation'ed

            if (this.currentPartPhysicalDesignator.Length == 0)
            {
                return true;
            }

            string partPhysicalDesignator = ConnectionSignalUtils.GetComponentPhysicalDesignator(part, hierarchyPath, hierarchies, projectData);
            return partPhysicalDesignator.Equals(this.currentPartPhysicalDesignator, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sheet symbols never match by schematic file name in this strategy.
        /// </summary>
        protected override bool MatchesCurrentSchematicFileName(SheetSymbol sheetSymbol)
        {
            return false;
        }
    }
}
