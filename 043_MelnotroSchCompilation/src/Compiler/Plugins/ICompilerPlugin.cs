/*
 * Defines the data passed to and returned from compiler plugins. PluginsInput bundles the project,
 * its structure, hierarchies, variants, annotations and structure differences as get-only values,
 * and PluginsResult holds the variants and annotations that a plugin sets.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;

namespace Melnotro.Sch.Compilation.Compiler.Plugins
{
    public struct PluginsInput
    {
        public ProjectData Project { get; }
        public ProjectStructure ProjectStructure { get; }
        public ProjectHierarchies Hierarchies { get; }
        public System.Collections.Generic.IReadOnlyList<ProjectVariant> ProjectVariants { get; }
        public Melnotro.Sch.Core.Model.Annotations Annotations { get; }
        public ProjectStructuresDifferences ProjectStructuresDiffs { get; }

        public PluginsInput(ProjectData project, ProjectStructure projectStructure, ProjectHierarchies hierarchies, System.Collections.Generic.IReadOnlyList<ProjectVariant> projectVariants,
            Melnotro.Sch.Core.Model.Annotations annotations, ProjectStructuresDifferences projectStructuresDiffs)
        {
            this.Project = project;
            this.ProjectStructure = projectStructure;
            this.Hierarchies = hierarchies;
            this.ProjectVariants = projectVariants;
            this.Annotations = annotations;
            this.ProjectStructuresDiffs = projectStructuresDiffs;
        }
    }

    /// <summary>
    /// Settable so a plugin such as UniqueIdsRepairerPlugin can write the owner's current variants
    /// and annotations after any repair; both stay null until a plugin assigns them.
    /// </summary>
    public class PluginsResult
    {
        public System.Collections.Generic.IReadOnlyList<ProjectVariant> ProjectVariants { get; set; }
        public Melnotro.Sch.Core.Model.Annotations Annotations { get; set; }
    }
}
